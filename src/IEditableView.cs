/*
 * Clipboard-style editing for a view: cut, copy, paste and delete, each with a Can check.
 */
namespace CalroVex.Utils
{
    public interface IEditableView
    {
        bool CanCut { get; }
        bool CanDelete { get; }
        bool CanPaste { get; }
        bool CanCopy { get; }

        void Cut();
        void Copy();
        void Paste();
        void Delete();
    }
}
