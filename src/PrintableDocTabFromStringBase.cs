using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils
{
    /// <summary>
    /// Abstract base class for document tabs that print and print preview via a string derived from PrintString
    /// </summary>
    public abstract class PrintableDocTabFromStringBase : PrintableDocTabBase
    {
        private StringReader _streamToPrint;
        private Font _printFont;

        protected PrintableDocTabFromStringBase(IAppDoc document, IAppViewSettings settings) : base(document, settings) { }

        /// <summary>
        /// String to print
        /// </summary>
        protected abstract string PrintString { get; }

        /// <summary>
        /// Print semantics
        /// </summary>
        public override void OnPrint()
        {
            PrintDocument printDoc = null;
            try
            {
                // Each print job gets a fresh reader. PrintPage consumes it and may replace it
                // between pages, so it cannot be reused across jobs.
                _streamToPrint = new StringReader(PrintString);
                printDoc = CreatePrintDocument();

                PrintDialog printDialog = new PrintDialog();
                printDialog.Document = printDoc;
                // PrintPage always continues from the reader's current position and cannot jump to
                // a page, so page ranges are not offered.
                printDialog.AllowSomePages = false;
                if (printDialog.ShowDialog(this) == DialogResult.OK)
                    printDoc.Print();

                //close the document
                _streamToPrint.Close();
            }
            catch (Exception e)
            {
                // Failures are reported as a warning without a dialog. The finally block still
                // releases the document and font.
                MainAppNotify.NotifyNoDialog(NotificationLevel.Warning, 1000, utilResources.PrintableDocTabFromStringBase_OnPrint_Printing_Information_threw_exception, e, false);
            }
            finally
            {
                DisposePrintDocument(printDoc);
            }
        }

        /// <summary>
        /// Print preview semantics
        /// </summary>
        public override void OnPrintPreview()
        {
            PrintDocument printDoc = null;
            try
            {
                // Preview renders every page through PrintPage, so it needs its own fresh reader
                // like OnPrint.
                _streamToPrint = new StringReader(PrintString);
                printDoc = CreatePrintDocument();


                using (PrintPreviewDialog previewDlg = new PrintPreviewDialog())
                {
                    previewDlg.Document = printDoc;
                    previewDlg.Name = "printPreviewDialog";
                    previewDlg.ShowDialog(this);
                }

                //close the document
                _streamToPrint.Close();
            }
            catch (Exception e)
            {
                MainAppNotify.NotifyNoDialog(NotificationLevel.Warning, 1000, utilResources.PrintableDocTabFromStringBase_OnPrint_Printing_Information_threw_exception, e, false);
            }
            finally
            {
                DisposePrintDocument(printDoc);
            }
        }

        /// <summary>
        /// Create the PrintDocument to use for print and print preview
        /// </summary>
        /// <returns>a new PrintDocument that will use the report text</returns>
        private PrintDocument CreatePrintDocument()
        {
            PrintDocument printDoc = new PrintDocument();
            // PrintPage measures and draws with this font, so it must exist before any page is
            // rendered. DisposePrintDocument releases it.
            _printFont = new Font("Arial", 10);
            // Every job on this document, also one started from the preview after it rendered,
            // reads the text from its start.
            printDoc.BeginPrint += delegate { _streamToPrint = new StringReader(PrintString); };
            printDoc.PrintPage += new PrintPageEventHandler(PrintPage);
            return printDoc;
        }

        /// <summary>
        /// Dispose the PrintDocument
        /// </summary>
        /// <param name="printDoc">the PrintDocument to dispose</param>
        private void DisposePrintDocument(PrintDocument printDoc)
        {
            if (printDoc != null)
            {
                // Detaching the handler stops the document from keeping this tab alive through the
                // PrintPage delegate.
                printDoc.PrintPage -= new PrintPageEventHandler(PrintPage);
                printDoc.Dispose();
            }

            if (_printFont != null)
            {
                _printFont.Dispose();
                _printFont = null;
            }
        }

        /// <summary>
        /// PrintPage event to handle printing the document
        /// </summary>
        /// <param name="sender">the Sender</param>
        /// <param name="ev">PrintPageEventArgs</param>
        private void PrintPage(Object sender, PrintPageEventArgs ev)
        {
            int linesprinted = 0;
            float leftMargin = ev.MarginBounds.Left;
            float topMargin = ev.MarginBounds.Top;

            string line = null;

            // This stays fractional. For example, a margin height of 900 with a font height of 16
            // gives 56.25, so at most 56 lines fit.
            float numLinesPerPage = ev.MarginBounds.Height / _printFont.GetHeight(ev.Graphics);

            while (linesprinted < numLinesPerPage && ((line = _streamToPrint.ReadLine()) != null))
            {
                SizeF formattedSize = ev.Graphics.MeasureString(line, _printFont,
                    ev.MarginBounds.Width);

                // A line that wraps to a height of 48 at a font height of 16 uses 3 lines. Max
                // keeps an empty line counting as one, so blank lines still move the next line
                // down.
                int linesUsed = (int)System.Math.Max(1, formattedSize.Height / _printFont.GetHeight(ev.Graphics));

                if (linesUsed + linesprinted <= numLinesPerPage)// we'll print the entire line or a blank line
                {
                    if (formattedSize.Height > 0)
                    {
                        float yPos = topMargin + (linesprinted * _printFont.GetHeight(ev.Graphics));
                        ev.Graphics.DrawString(line, _printFont, Brushes.Black,
                            new RectangleF(leftMargin, yPos, formattedSize.Width,
                            formattedSize.Height));
                    }
                    linesprinted += linesUsed;
                }
                else // we're going to go over the line limit, so we'll have to reset the reader and stop
                {
                    // The line that did not fit goes back in front of the unread text, so the next
                    // page starts with it. A line too long for a whole page prints the part that
                    // fits here, and only the rest goes back.
                    int charsFitted = 0, linesFilled;
                    if (linesprinted == 0)
                    {
                        using (StringFormat wholeLines = new StringFormat(StringFormatFlags.LineLimit))
                        {
                            ev.Graphics.MeasureString(line, _printFont, ev.MarginBounds.Size, wholeLines, out charsFitted, out linesFilled);
                            ev.Graphics.DrawString(line.Substring(0, charsFitted), _printFont, Brushes.Black, ev.MarginBounds, wholeLines);
                        }
                    }
                    _streamToPrint = new StringReader(line.Substring(charsFitted) + Environment.NewLine + _streamToPrint.ReadToEnd());

                    break;
                }
            }

            // line is null only when the reader ran out. Otherwise the loop stopped on a full page
            // and another page is requested.
            ev.HasMorePages = (line != null);
        }

        protected override void Dispose(bool disposing)
        {
            // The font is still held if the tab is disposed between CreatePrintDocument and
            // DisposePrintDocument.
            if (_printFont != null)
            {
                _printFont.Dispose();
                _printFont = null;
            }

            base.Dispose(disposing);
        }
    }
}
