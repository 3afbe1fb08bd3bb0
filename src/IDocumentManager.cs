/*
 * Keeps the set of open documents: finding one by file name, adding, removing, listing all or the
 * selected ones, and finding or loading one synchronously. It also handles drag-drop, closing with
 * a DialogResult passed by reference for to-all choices, transforming documents or results files,
 * creating results documents and adjusting the file counter.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    public interface IDocumentManager
    {
        IAppDoc Find(string fileName);
        void Add(IAppDoc appDocument);
        void Remove(IAppDoc appDocument);
        List<IAppDoc> GetSelectedDocuments();
        List<IAppDoc> GetDocuments();
        bool InitiatedDragDrop(DragEventArgs e);
        void DoDragDrop(DragEventArgs e);

        IPropertiesEdit Settings { get; }

        bool UsesMRU { get; }
        void AdjustFileCounter(bool reset);
        IAppDoc FindOrLoadSynchronous(string file);
        IAppDoc FindOrLoadSynchronousProcedure(string file);
        bool CloseDocument(IAppDoc document, bool includeToAllButtons, ref DialogResult toAllAction);
        List<IAppDoc> Transform(List<IAppDoc> documents, string transformation);
        List<IAppDoc> Transform(List<object> resultsFiles, string transformation);
        IAppDoc Create(ResultsDocType type, ResultsDocCreationType creationType);
        IAppDoc GetNotRunExperiment();
    }

}
