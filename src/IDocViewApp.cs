/*
 * The application's top-level hub for documents and their views. It adds and removes documents,
 * tracks the active, online and running ones, and raises events when the active document changes,
 * a document is added or about to be removed, or a view closes. Files load through LoadFiles or
 * through the Synchronous variants that return the loaded documents, with Loading and
 * FinishedLoading reporting loading state. It also finds already loaded files by type and name,
 * saves, transforms and creates documents, schedules auto-save, sets context titles and opens
 * graph views over zones with axis defaults.
 */
using System;
using System.Collections.Generic;

using CalroVex.CommonComponents.General;

using RequestCenter;

namespace CalroVex.Utils
{
    public interface IDocViewApp
    {
        void Add(IAppDoc appDocument);
        void Remove(IAppDoc appDocument);

        IAppDoc ActiveDoc { get; set; }
        IAppView ActiveView { get; }

        IAppDoc OnlineDoc { get; set; }
        IAppDoc RunningDoc { get; set; }

        bool IgnoreDocChange { get; }

        object AppNavigationBar { get; }

        event EventHandler<DocumentEventArgs> ActiveDocumentChanged;
        event EventHandler<ClosedViewEventArgs> DocumentViewClosed;
        event EventHandler<DocumentEventArgs> DocumentAdded;
        event EventHandler<DocumentEventArgs> DocumentAboutToBeRemoved;

        bool IsDocumentDisplayed(IAppDoc document);
        IAppDocWindow CloseDocumentWindow(IAppDoc document);

        IApplicationPropertiesEdit Settings { get; }

        bool DumpWorkingSetOnNextIdle { get; set; }

        void AddGraphView(IAppDoc document, List<Guid> zoneIds, IGraphAxisDefaultsCollection axisSettings);

        IDocumentManager DocumentManager { get; }

        bool IsDocumentLoaded(DocumentType type, string fileName, out IAppDoc loadedDocument);

        /// <summary>
        /// When omitted, seconds defaults to 60.
        /// </summary>
        void ScheduleAutoSave(int seconds = 60);

        IAppDocWindow FindDocumentWindow(IAppDoc docToFind);

        void LoadFiles(DocumentType type, string[] fileNames);

        List<IAppDoc> LoadFilesSynchronous(DocumentType type, string[] fileNames);

        IAppDoc LoadFileSynchronous(DocumentType type, string fileName);

        void LoadAndCloseThermalFiles(DocumentType type, string fileName);

        bool SaveThermalFile(IAppDoc document);

        bool SaveFile(IAppDoc document, bool raiseNotification);

        List<IAppDoc> GetSelectedDocuments();

        string CurrentContext {get; set; }

        void SetContextTitle(string context, string title);

        void TransformEx(String[] selectedFiles, string transformation);

        Object Create(Object resultsFile, Object instrument);

        bool Loading { get; }

        event EventHandler<EventArgs> FinishedLoading;

        bool IsUnderDefaultFolder(String Directory);

    }
}
