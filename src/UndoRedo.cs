/*
 * Undo/redo contracts: commands that can do, undo and redo themselves and report a name, and
 * documents that run commands and report whether undo or redo is possible, with descriptions. A
 * helper adds menu-item handling, flushing of chosen objects, the last command and object, and a
 * separate macro path.
 */
#region Using directives

using System.Collections.Generic;

#endregion

namespace CalroVex.Utils
{
    public interface IUndoRedoCommand : ICommand
    {
        bool Do();

        bool Undo();

        bool Redo();

        string Name();
    }

    public interface IUndoableDoc
    {
        bool Do(IUndoRedoCommand cmd);

        bool Undo();

        bool Redo();

        bool CanUndo();

        bool CanRedo();

        void Flush();

        string UndoDescription
        {
            get;
        }

        string RedoDescription
        {
            get;
        }
    }

    public interface IUndoableHelper
    {
        bool Do(IUndoRedoCommand cmd);

        bool Undo();

        bool Redo();

        void Flush();

        void Flush(List<object> toRemove);

        bool CanUndo();

        bool CanRedo();

        bool TweakMenuItem(MenuItemWrapper mi);

        bool HandleCmd(MenuItemWrapper mi);

        string UndoDescription
        {
            get;
        }

        string RedoDescription
        {
            get;
        }

        IUndoRedoCommand LastCmd
        {
            get;
        }

        object LastObject
        {
            get;
        }

        /// <summary>
        /// Takes the same IUndoRedoCommand as Do, but under a separate name.
        /// </summary>
        bool MacroDo(IUndoRedoCommand cmd);
    }
}
