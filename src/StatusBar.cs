/*
 * Status-bar contracts: a host creates label or progress items. Each item can be shown, enabled,
 * added on the left or right and removed. Labels carry text, an image and colours, and progress
 * items carry a percentage.
 */
#region Using directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CalroVex.Utils
{
    #region Enumerations

    public enum StatusBarItem
    {
        Label,
        Progress
    }

    public enum StatusBarPosition
    {
        Left,
        Right
    }

    #endregion

    public interface IStatPanel
    {
        void Tick();
    }

    public interface IStatusBarHost
    {
        /// <summary>
        /// Returns object, so callers must cast the result before using it as a status-bar item.
        /// </summary>
        object CreateNewStatusBarItem(StatusBarItem itemType);
    }

    public interface IStatusBarItem
    {
        bool Visible
        {
            get;
            set;
        }

        bool Enabled
        {
            get;
            set;
        }

        void Add(StatusBarPosition position);

        void Remove();

        /// <summary>
        /// ContextMenu is the older WinForms menu type, not the ContextMenuStrip used by
        /// IMenuItemWrapperControlHost.
        /// </summary>
        ContextMenu ContextMenu
        {
            get;
            set;
        }
    }

    public interface IStatusBarLabel : IStatusBarItem
    {
        Image Image
        {
            get;
            set;
        }

        string Text
        {
            get;
            set;
        }

        Color ForeColor
        {
            get;
            set;
        }

        Color TextColor
        {
            get;
            set;
        }
    }

    public interface IStatusBarProgress : IStatusBarItem
    {
        double PercentComplete
        {
            get;
            set;
        }
    }
}
