/*
 * Defines what an application document must provide. IAppDocEx combines viewing, command handling,
 * undo, dirty tracking, transactions, fast serialization and view creation, and adds the
 * document's type and context, display and new file names, saving, loading with a progress event,
 * closing, selection and drag-drop notification, and a running flag. IAppDocMain adds identity and
 * lifetime: an Id, a file name and disposal state. IAppDoc merges both, IAppDocWindow exposes the
 * document a window shows, and IClientScheduler adds idle-time handlers by priority and minimum
 * interval and removes them by the same handler delegate.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using CalroVex.CommonComponents.General;
using CalroVex.CommonComponents.General.FastSerialization;

namespace CalroVex.Utils
{
    public interface IAppDocEx : IViewableDoc, ICmdConsumer, IUndoableDoc, IDirty, ITransactionable,
                                 IVeryFastSerializable, IAppViewFactory
    {
        int Type { get; }

        /// <summary>
        /// Expected to hold one of the DocumentContext string constants.
        /// </summary>
        string Context { get; }

        bool Valid { get; set; }

        string DisplayFileName();
        string DisplayFileName(DisplayFileNameType type);

        bool MustSaveAs { get; set; }
        string SaveAsFileName { get; }

        string NewFileName(string directoryName, string fileExtension);
        string NewFileName(string directoryName);

        Image Image16 { get; }

        bool Save(object o = null);
        bool SaveAs(string filename, object o = null);

        string GetPromptBeforeSave();

        bool Load(IFastSerializationLog log);
        bool Load(string filename, IFastSerializationLog log);

        bool Close();

        void NotifyViewsSelectionChange(ArrayList selection);

        string DefaultFileExtension { get; }
        event EventHandler<ProgressChangeEventArgs> LoadProgressChanged;
        TransactedEventsManager Events { get; }

        void OnDragEnter(IAppView view, object sender, DragEventArgs e);
        void OnDragDrop(IAppView view, object sender, DragEventArgs e);

        bool HideSingleTab { get; set; }

        // Is the document being run?
        bool IsRunning { get; set; }
    }

    public interface IAppDocMain : ITransactionable, IVeryFastSerializable
    {
        Guid Id { get; }
        string FileName { get; set; }
        bool IsDisposed { get; }
        bool DeferDispose { get; set; }

    }

    /// <summary>
    /// An application document: its full contract and its identity.
    /// </summary>
    public interface IAppDoc : IAppDocEx, IAppDocMain
    {
    }

    public interface IAppDocWindow
    {
        IAppDoc Doc { get; }
    }

    public interface IClientScheduler
    {
        void AddClientForIdleProcessing(int priority, TimeSpan minCallTime, EventHandler idle);

        void RemoveClientForIdleProcessing(EventHandler idle);
    }
}
