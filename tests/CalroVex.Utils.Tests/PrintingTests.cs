using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CalroVex.Utils.Tests
{
    /// <summary>
    /// Jobs 26 and 27: printing to the default printer, a CUPS PDF queue whose pages land in ~/PDF.
    /// </summary>
    public class PrintingTests
    {
        private class TextTab : PrintableDocTabFromStringBase
        {
            public TextTab() : base(null, null) { }

            public string Content = string.Join("\r\n", Enumerable.Range(1, 80).Select(i => "Line " + i));

            protected override string PrintString
            {
                get { return Content; }
            }
        }

        /// <summary>
        /// Counts the pages of the document in the open print preview, at most 50 a job.
        /// </summary>
        private class PageCounter : IMessageFilter
        {
            public PrintDocument Doc;
            public int Pages;

            public bool PreFilterMessage(ref Message m)
            {
                Count(Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault());
                return false;
            }

            public void Count(PrintPreviewDialog preview)
            {
                if (Doc == null && preview != null)
                    (Doc = preview.Document).PrintPage += (s, e) => e.HasMorePages &= ++Pages < 50;
            }
        }

        [Fact]
        public void FilePrintCommandPrintsTheTab()
        {
            TestHost.Install();
            using (var tab = new TextTab())
            {
                var mi = new MenuItemWrapper(new MenuItem { Tag = "FilePrint", Enabled = false });
                Assert.True(tab.TweakMenuItem(mi));
                Assert.True(mi.Enabled);
                Assert.False(tab.HandleCmd(new MenuItemWrapper("FileOpen")));

                string pdf = PrintedPdf(() => Answer(f => f.AcceptButton.PerformClick(), () => Assert.True(tab.HandleCmd(mi))));
                Assert.Matches(@"Pages: +2\n", Run("pdfinfo", pdf));
                Assert.Empty(TestHost.Instance.Notes);
            }
        }

        [Fact]
        public void PreviewShowsEveryPageAndPrintsThemAgain()
        {
            TestHost.Install();
            using (var tab = new TextTab())
            {
                Assert.Equal(new[] { 2, 2 }, PreviewThenPrint(tab));
                tab.Content = string.Concat(Enumerable.Repeat("word ", 5000));
                Assert.InRange(PreviewThenPrint(tab)[0], 2, 20);
            }
        }

        /// <summary>
        /// Gives the pages that the tab's print preview renders, then those that printing from it
        /// (what its Print button does) gives.
        /// </summary>
        private static int[] PreviewThenPrint(PrintableDocTabFromStringBase tab)
        {
            var counter = new PageCounter();
            var pages = new int[2];
            Application.AddMessageFilter(counter);
            Answer(f =>
            {
                counter.Count((PrintPreviewDialog)f);
                for (int i = 0; i < 100 && counter.Pages == 0; i++)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
                pages[0] = counter.Pages;
                counter.Pages = 0;
                counter.Doc.Print();
                pages[1] = counter.Pages;
                f.Close();
            }, tab.OnPrintPreview);
            Application.RemoveMessageFilter(counter);
            return pages;
        }

        [Fact]
        public void ListPrinterWrapsLongLinesAndKeepsPageSetup()
        {
            TestHost.Install().MainForm = new Form();
            string longLine = string.Concat(Enumerable.Repeat("0123456789", 30));
            var settings = typeof(TaListPrinter).Assembly.GetType("CalroVex.Utils.Properties.Settings");
            settings.GetProperty("Print_Margins").SetValue(settings.GetProperty("Default").GetValue(null), null); // no margins saved
            using (var setup = new TaListPrinter())
            {
                Answer(f =>
                {
                    Descendants(f).OfType<RadioButton>().First(r => r.Text.Replace("&", "") == "Landscape").Checked = true;
                    Descendants(f).First(c => c.Name == "textbox_right").Text = "50";
                    f.AcceptButton.PerformClick();
                }, setup.PageSetup);
            }

            string pdf = PrintedPdf(() => new TaListPrinter().PrintList(false, "#HEADERMain title\n#SUBHEADERSub title\n" + longLine));
            string text = Run("pdftotext", pdf + " -");
            Assert.Contains("Main title", text);
            Assert.Contains("Sub title", text);
            Assert.DoesNotContain("#HEADER", text);
            Assert.DoesNotContain("#SUBHEADER", text);
            Assert.DoesNotContain(longLine, text);
            Assert.Contains(longLine, string.Concat(text.Where(c => !char.IsWhiteSpace(c))));
            Match size = Regex.Match(Run("pdfinfo", pdf), @"Page size: +([\d.]+) x ([\d.]+)");
            Assert.True(double.Parse(size.Groups[1].Value) > double.Parse(size.Groups[2].Value), "landscape");
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        /// <summary>
        /// Runs show, answering the modal form it opens; after ten seconds the form is closed.
        /// </summary>
        private static void Answer(Action<Form> answer, Action show)
        {
            int ticks = 0;
            Exception failure = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    try
                    {
                        if (form != null && ticks++ == 0)
                            answer(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    if (form != null && (failure != null || ticks > 50))
                        form.Close();
                };
                timer.Start();
                show();
            }
            if (failure != null)
                throw failure;
        }

        /// <summary>
        /// Runs print and gives the PDF file that it adds to ~/PDF (waits up to a minute).
        /// </summary>
        private static string PrintedPdf(Action print)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(dir);
            var before = Directory.GetFiles(dir, "*.pdf");
            print();
            for (int i = 0; i < 120; i++)
            {
                string pdf = Directory.GetFiles(dir, "*.pdf").Except(before).FirstOrDefault();
                if (pdf != null && Run("pdfinfo", pdf).Contains("Pages:"))
                    return pdf;
                Thread.Sleep(500);
            }
            throw new TimeoutException("No PDF appeared in " + dir);
        }

        private static string Run(string program, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
