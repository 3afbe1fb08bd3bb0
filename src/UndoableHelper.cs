/*
 * Keeps a linear undo/redo history as a list plus a cursor: entries before the cursor are done and
 * can be undone, while entries from the cursor onward can be redone. Do records a command at the
 * cursor, advances the cursor, drops the redo tail, and then runs the command. Undo and Redo each
 * move the cursor one step and call the command. The menu methods enable and label the EditUndo
 * and EditRedo items from this state and route those commands to Undo and Redo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace CalroVex.Utils
{
    public class UndoableHelper : IUndoableHelper
    {
        #region IUndoableHelper Members

        public bool TweakMenuItem(MenuItemWrapper mi)
        {
            bool handled = false;
            switch (mi.MenuCmd)
            {
                case "EditUndo":
                    mi.Enabled = CanUndo();
                    // When undo is unavailable, the format gets an empty description rather than a
                    // command name.
                    mi.FeatureName = string.Format(utilResources.UndoFormatString, mi.Enabled ? UndoDescription : "");
                    handled = true;
                    break;
                case "EditRedo":
                    mi.Enabled = CanRedo();
                    mi.FeatureName = string.Format(utilResources.RedoFormatString, mi.Enabled ? RedoDescription : "");
                    handled = true;
                    break;
            }
            return handled;
        }

        public bool HandleCmd(MenuItemWrapper mi)
        {
            bool handled = false;
            var menuCmd = mi.MenuCmd;
            // Every command is traced, including ones this helper does not handle.
            System.Diagnostics.Trace.WriteLine("EuphylliaDoc: " + menuCmd.ToString(CultureInfo.InvariantCulture));

            switch (menuCmd)
            {
                case "EditUndo":
                    handled = Undo();
                    break;
                case "EditRedo":
                    handled = Redo();
                    break;
            }
            return handled;
        }

        public bool Do(IUndoRedoCommand cmd)
        {
            // At the end of the list the command is appended; otherwise it overwrites the first
            // redo entry.
            if (_indexUndoRedoPoint == _undoredoStack.Count)
                _undoredoStack.Add(cmd);
            else
                _undoredoStack[_indexUndoRedoPoint] = cmd;
            ++_indexUndoRedoPoint;
            // Discards the remaining redo entries. For example, [A,B,C] with cursor 1 becomes
            // [A,D,C] with cursor 2 after Do(D), and then [A,D].
            if (_indexUndoRedoPoint < _undoredoStack.Count)
                _undoredoStack.RemoveRange(_indexUndoRedoPoint, _undoredoStack.Count - _indexUndoRedoPoint);
            // The command stays recorded even if running it returns false.
            return cmd.Do();
        }

        public bool Undo()
        {
            var handled = false;
            if (CanUndo())
                handled = ((IUndoRedoCommand)_undoredoStack[--_indexUndoRedoPoint]).Undo();
            return handled;
        }

        public bool Redo()
        {
            var handled = false;
            if (CanRedo())
                handled = ((IUndoRedoCommand)_undoredoStack[_indexUndoRedoPoint++]).Redo();
            return handled;
        }

        public bool CanUndo()
        {
            return (0 < _indexUndoRedoPoint);
        }

        public bool CanRedo()
        {
            return (_indexUndoRedoPoint < _undoredoStack.Count);
        }

        public void Flush()
        {
            _indexUndoRedoPoint = 0;
            _undoredoStack.Clear();
        }

        /// <summary>
        /// Removes the first occurrence of each listed object and skips objects that are not
        /// present. Removing an entry before the cursor shifts the cursor down one so the same done
        /// entries stay behind it; for example, [A,B,C] with cursor 2 becomes [B,C] with cursor 1
        /// after removing A.
        /// </summary>
        public void Flush(List<object> toRemove)
        {
            foreach (object obj in toRemove)
            {
                var index = _undoredoStack.IndexOf(obj);
                if (index != -1)
                {
                    if (index < _indexUndoRedoPoint)
                        _indexUndoRedoPoint--;
                    _undoredoStack.Remove(obj);
                }
            }
        }

        public string UndoDescription
        {
            get
            {
                string desc = "";
                if (CanUndo())
                    desc = ((IUndoRedoCommand)_undoredoStack[(_indexUndoRedoPoint - 1)]).Name();
                return desc;
            }
        }

        public string RedoDescription
        {
            get
            {
                string desc = "";
                if (CanRedo())
                    desc = ((IUndoRedoCommand)_undoredoStack[_indexUndoRedoPoint]).Name();
                return desc;
            }
        }

        public IUndoRedoCommand LastCmd
        {
            get { return CanUndo() ? ((IUndoRedoCommand)_undoredoStack[(_indexUndoRedoPoint - 1)]) : null; }
        }

        public object LastObject
        {
            get { return CanUndo() ? _undoredoStack[(_indexUndoRedoPoint - 1)] : null; }
        }

        /// <summary>
        /// Runs the command through Redo without recording it, so it cannot be undone from this
        /// history.
        /// </summary>
        public bool MacroDo(IUndoRedoCommand cmd)
        {
            return cmd.Redo();
        }

        #endregion

        /// <summary>
        /// The cursor stays between 0 and the list count, and its value is the number of entries
        /// currently done.
        /// </summary>
        private readonly ArrayList _undoredoStack = new ArrayList();
        private int _indexUndoRedoPoint;
    }
}
