/*
 * A view onto one IAppDoc that takes menu commands, editing and printing, with a title, read-only
 * flag and settings it refreshes to or from.
 */
using System;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    public interface IAppView : ICmdConsumer, IEditableView, IPrintableView
    {
        IAppDoc Doc { get; }
        string Title { get; set; }
        IAppViewSettings Settings { get; }
        bool ReadOnly { get; set; }
        void RefreshSettings();
        void RefreshFromSettings();
        void RefreshFromSettings(AppViewSettingsChunkType type);
        bool GetShowRibbonTab(string tag);
        event EventHandler TitleChanged;
    }

}
