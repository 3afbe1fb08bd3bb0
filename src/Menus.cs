/*
 * Menu entries get a common surface: a tag, a feature name, text, and enabled, visible and checked
 * state. The control-host variant adds cloning into a ToolStripControlHost, a context menu, a
 * Clicked event and a HandleClick method.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace CalroVex.Utils
{
    public interface IMenuItemWrapper
    {
        object Tag
        {
            get;
            set;
        }

        string FeatureName
        {
            get;
            set;
        }

        string Text
        {
            get;
            set;
        }

        bool Enabled
        {
            get;
            set;
        }

        bool Visible
        {
            get;
            set;
        }

        bool Checked
        {
            get;
            set;
        }
    }

    public interface IMenuItemWrapperControlHost : IMenuItemWrapper
    {
        ToolStripControlHost Clone();

        ContextMenuStrip ContextMenu
        {
            get;
            set;
        }

        event EventHandler Clicked;

        bool HandleClick();
    }
}
