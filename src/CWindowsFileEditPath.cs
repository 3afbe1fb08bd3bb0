/*
 * Filters a rich text box's text as it changes by stripping commas, brackets, slashes, quotes and
 * similar characters. When TemplateBox is off it removes every angle bracket; when it is on it
 * keeps them as <name> tokens. OnTextChanged rewrites Text and restores the caret, and
 * _changingText keeps that rewrite from re-entering. In template mode, OnSelectionChanged widens a
 * caret inside a token to select the whole token, guarded by _changingSelection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;

namespace CalroVex.Utils
{
    public class CWindowsFileEditPath : RichTextBox
    {
        private bool _templateBox;
        private bool _changingText;
        private bool _changingSelection;

        public bool TemplateBox
        {
            get { return _templateBox; }
            set { _templateBox = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_changingText)
                return;
            int selectionStart = this.SelectionStart;
            string text = this.Text;
            // Set only when a Delete removal lies after the caret, so the caret must not move
            // back.
            bool keepCaret = false;
            if (!_templateBox)
            {
                text = text.Replace("<", "").Replace(">", "");
            }
            else
            {
                if (text.Contains(">") || text.Contains("<"))
                {
                    // Keyboard.IsKeyDown reads the live key state, so the key held when the text
                    // event fires picks the branch. For example, deleting the '<' of x<ab>y leaves
                    // xab>y with the caret at 1; the next '>' is at 3 with no '<' before it, so
                    // indexes 1 to 3 go and xy remains.
                    if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Delete))
                    {
                        var indexOfOpen = text.IndexOf('<', this.SelectionStart);
                        var indexOfClose = text.IndexOf('>', this.SelectionStart);
                        if (indexOfClose != -1 && (indexOfOpen == -1 || indexOfOpen > indexOfClose))
                        {
                            text = text.Remove(this.SelectionStart, indexOfClose - this.SelectionStart + 1);
                            keepCaret = true;
                        }
                    }
                    else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Back) && this.SelectionStart != 0)
                    {
                        var indexOfOpen = text.LastIndexOf('<', this.SelectionStart - 1);
                        var indexOfClose = text.LastIndexOf('>', this.SelectionStart - 1);
                        if (indexOfOpen != -1 && indexOfClose < indexOfOpen)
                            text = text.Remove(indexOfOpen, this.SelectionStart - indexOfOpen);
                    }
                    else
                    {
                        // Pairs the brackets from left to right. A '<' followed by another '<'
                        // before any '>' is dropped, as is a '>' with no open '<' and an unclosed
                        // '<' at the end.
                        int index = -1;
                        List<int> IndexsToRemove = new List<int>();
                        for (int i = 0; i < text.Length; i++)
                        {
                            if ('<' == text[i])
                            {
                                if (index != -1)
                                    IndexsToRemove.Add(index);
                                index = i;
                            }
                            else if ('>' == text[i])
                            {
                                if (index == -1)
                                    IndexsToRemove.Add(i);
                                index = -1;
                            }
                        }
                        if (index != -1)
                            IndexsToRemove.Add(index);
                        // The indexes ascend, and each earlier removal shifts the later ones left
                        // by one, hence the -i.
                        for (int i = 0; i < IndexsToRemove.Count; i++)
                            text = text.Remove(IndexsToRemove[i]-i, 1);
                    }
                }
            }
            text = text.Replace(",", "").Replace("[", "").Replace("]", "").Replace("\'", "").Replace("/", "").Replace(";", "").Replace("*", "").Replace("?", "").Replace("\"", "").Replace("|", "");
            if (_templateBox)
                text = text.Replace(":", "");
            if (!(text != this.Text))
                return;
            // Moves the caret back by the count of removed characters, clamped to 0..Length. For
            // example, typing ',' into ab at caret 3 gives ab with the caret at 2.
            int removedLength = this.Text.Length - text.Length;
            this._changingText = true;
            this.Text = text;
            this._changingText = false;
            this.Select(Math.Max(0, Math.Min(selectionStart - (keepCaret ? 0 : removedLength), this.Text.Length)), 0);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!TemplateBox || _changingSelection)
                return;
            int selectionStart = this.SelectionStart;
            string selectionText = this.SelectedText;
            if (selectionText.Contains(">") || selectionText.Contains("<"))
                return;
            // Example: in x<ab>y with the caret at 3, previousOpen is 1 and nextClose is 4, so
            // <ab> is selected.
            if (selectionStart > 0 && selectionStart < this.Text.Length)
                if (this.Text.Contains("<") && this.Text.Contains(">"))
                {
                    var previousOpen = this.Text.LastIndexOf('<', selectionStart - 1);
                    var nextClose = this.Text.IndexOf('>', selectionStart);
                    if (previousOpen != -1 && nextClose != -1)
                    {
                        // In <a>b<c> with the caret at 4, the first '>' after the '<' at 0 is at
                        // 2, not 6, so a caret between tokens is left alone.
                        var firstClose = this.Text.IndexOf('>', previousOpen);
                        if (firstClose == nextClose)
                        {
                            _changingSelection = true;
                            this.Select(previousOpen, nextClose - previousOpen + 1);
                            _changingSelection = false;
                        }
                    }
                }
        }
    }
}
