/*
 * A dockable tool control with title, key, preferred dock operation, image name, size, and whether
 * closing its tool window disposes it.
 */
using System.Drawing;

using ActiproSoftware.UIStudio.Dock;

namespace CalroVex.Utils
{
    public interface IDockCntrl : IToolCntrl
    {
        string Title { get; set; }

        [System.ComponentModel.Localizable(false)]
        string Key { get; }

        DockOperationType DockPref { get; set; }
        string ImageName { get; }
        Size DockSize { get; set; }
        bool DisposeOnToolWindowClosed { get; }
    }

}
