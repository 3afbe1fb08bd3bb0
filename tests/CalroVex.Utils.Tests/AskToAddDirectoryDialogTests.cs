/*
 * Shows AskToAddDirectoryDialog modally and uses a WinForms timer, whose ticks run inside the
 * modal message loop, to inspect the open dialog and click one button. The tick records the
 * title-independent texts and the focused control. It then clicks, and the result returned by
 * ShowDialog is compared with the button's DialogResult.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class AskToAddDirectoryDialogTests
    {
        [Theory]
        [InlineData("yesButton", DialogResult.Yes)]
        [InlineData("noButton", DialogResult.No)]
        [InlineData("neverButton", DialogResult.Abort)]
        public void OpensOnYesWithItsTextsAndEachButtonClosesIt(string button, DialogResult expected)
        {
            using (var dialog = new AskToAddDirectoryDialog())
            using (var timer = new Timer { Interval = 50 })
            {
                string texts = null;
                timer.Tick += (s, e) =>
                {
                    // The timer stops at once so the handler runs a single time.
                    timer.Stop();
                    try
                    {
                        var shown = Application.OpenForms.OfType<AskToAddDirectoryDialog>().Single();
                        // Joins the header and button texts, then adds the name of the focused
                        // control. The expected string shows Yes focused on opening.
                        texts = string.Join("|", new[] { "labelHeader", "yesButton", "noButton", "neverButton" }.Select(n => shown.Controls.Find(n, true)[0].Text)) + "|" + shown.ActiveControl?.Name;
                        ((Button)shown.Controls.Find(button, true)[0]).PerformClick();
                    }
                    catch (Exception ex)
                    {
                        // On any failure the exception text takes the place of the texts and the
                        // dialog is closed, so ShowDialog returns and the assertion shows the
                        // error.
                        texts = ex.ToString();
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();

                DialogResult result = dialog.ShowDialog();
                Assert.Equal("Add directory|Add this directory to the search list?|Yes|No|Never|yesButton", dialog.Text + "|" + texts);
                Assert.Equal(expected, result);
            }
        }
    }
}
