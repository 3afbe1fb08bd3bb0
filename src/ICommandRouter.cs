/*
 * Attaches or detaches context menus for command routing and checks visible buttons in a given
 * collection.
 */
using System;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    public interface ICommandRouter
    {
        void DetachContextMenu(ContextMenuStrip contextMenu);
        void AttachContextMenu(ContextMenuStrip contextMenu);
        void CheckAllVisibleButtons(Object collectionToCheck);
    }

}
