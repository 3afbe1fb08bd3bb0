using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class TAMessageBoxTests
    {
        /// <summary>
        /// Records the lines written to the trace log while it is in use.
        /// </summary>
        internal class TraceLines : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public TraceLines() { Trace.Listeners.Add(this); }
            public override void Write(string message) { }
            public override void WriteLine(string message) { Lines.Add(message); }
            protected override void Dispose(bool disposing) { Trace.Listeners.Remove(this); base.Dispose(disposing); }
        }

        /// <summary>
        /// Clicks the button of the open box with the given caption once the box is shown.
        /// </summary>
        internal static void ClickWhenShown(string caption, string button)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption);
                Button b = box == null ? null : box.Controls.OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == button);
                if (b != null)
                {
                    timer.Dispose();
                    b.PerformClick();
                }
            };
            timer.Start();
        }

        [Fact]
        public void ShowReturnsTheButtonAndShowWithRequestSendsShowAndClose()
        {
            TestHost.Install();
            using (var trace = new TraceLines())
            {
                // The host may not be set yet.
                MainApp.App = null;
                ClickWhenShown("Plain", "No");
                Assert.Equal(DialogResult.No, TAMessageBox.Show("Question?", "Plain", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
                Assert.Empty(trace.Lines);
                TestHost.Install();

                ClickWhenShown("Mirrored", "Cancel");
                Assert.Equal(DialogResult.Cancel, TAMessageBox.ShowWithRequest(null, "Mirrored", "Go on?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, "details"));
                Assert.Equal(new[]
                {
                    "RequestCenter: ExternalDisplay.DisplayMessageBox MessageBoxDetail=[-1, 1, Mirrored, Go on?, details]",
                    "RequestCenter: ExternalDisplay.DisplayMessageBox MessageBoxDetail=[1]"
                }, trace.Lines);
            }
        }

        [Fact]
        public void NullMacroStepClonesExecutesAndEditsInABox()
        {
            TestHost.Install();
            var step = new NullMacroStep("FileOpen|a.dat");
            var clone = (NullMacroStep)step.Clone();
            Assert.Equal("Null : FileOpen|a.dat", step.DisplayString);
            Assert.Equal(step.DisplayString, clone.DisplayString);
            Assert.NotEqual(step.ID, clone.ID);

            using (var trace = new TraceLines())
            {
                Assert.True(step.Execute());
                Assert.Equal(new[] { "NullMacroStep.Execute: Null : FileOpen|a.dat" }, trace.Lines);
            }

            ClickWhenShown("NullMacroStep.Edit()", "Cancel");
            Assert.False(step.Edit());
        }
    }
}
