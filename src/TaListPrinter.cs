/*
 * Prints or previews a multi-line string as a paginated list in which lines starting with a header
 * marker print in larger fonts, with a rule under a header unless the next piece carries the same
 * marker. Page settings come from saved user settings, falling back to the document's defaults.
 * When a print job begins, the text is split into lines and each line is cut into pieces that fit
 * the printable width. The page handler then draws pieces from a shared start index that it
 * advances across pages, and the end handler resets that index to zero. PrintList and PrintPreview
 * set the text before printing starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using CalroVex.Utils.Properties;

namespace CalroVex.Utils
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class TaListPrinter : IDisposable
	{
		/// <summary>
		/// The marker is stripped before drawing; since SubHeaderIndicator does not start with it,
		/// StartsWith tells the two kinds apart.
		/// </summary>
		public const string HeaderIndicator = "#HEADER";

		public const string SubHeaderIndicator = "#SUBHEADER";

		private const int LargestFontSize = 14;

		private string _stringToPrint;

		private readonly PrintDocument _docToPrint = new PrintDocument();

		private readonly List<string> _textToPrint = new List<string>();

		/// <summary>
		/// Index into _textToPrint of the first piece for the next page; the page handler advances
		/// it and EndOfPrint resets it to 0, so each job starts at the first piece.
		/// </summary>
		private int _indexToStartPrint = 0;

		public TaListPrinter()
		{
			InitPrint();
		}

		private void InitPrint()
		{
			_docToPrint.BeginPrint += new PrintEventHandler(BeginPrint);
			_docToPrint.PrintPage += new PrintPageEventHandler(PrintDoc);
			_docToPrint.EndPrint += new PrintEventHandler(EndOfPrint);
			InitDocumentPageSettings();
		}

		private void InitDocumentPageSettings()
		{
			try
			{
				// TFS #37759: Using the print to dialog without a selected default printer causes an exception. So if we have no default printer we don't want to set any of the
				// default or saved off page settings. Setting PaperSource/PaperSize will cause the exception. Leaving them as the default null/unknown is fine.
				string defaultPrinter = CommonComponents.General.PrintHelper.GetDefaultPrinterName();

				// Saved margins take precedence; otherwise the document's current default margins
				// are kept.
				Margins margins = Settings.Default.Print_Margins ?? _docToPrint.DefaultPageSettings.Margins;

				PaperSource paperSource = Settings.Default.Print_PaperSource;
				if (paperSource == null && !string.IsNullOrEmpty(defaultPrinter))
					paperSource = _docToPrint.DefaultPageSettings.PaperSource;

				PaperSize paperSize = Settings.Default.Print_PaperSize;
				if (paperSize == null && !string.IsNullOrEmpty(defaultPrinter))
					paperSize = _docToPrint.DefaultPageSettings.PaperSize;

				// A new PageSettings is built and assigned whole, so an exception in any setter
				// above leaves the previous defaults in place, since the catch below discards it.
				PageSettings pageSettings = new PageSettings();
				pageSettings.Margins = margins;
				pageSettings.Landscape = Settings.Default.Print_Landscape;
				pageSettings.PaperSource = paperSource;
				pageSettings.PaperSize = paperSize;
				_docToPrint.DefaultPageSettings = pageSettings;
			}
			catch (Exception)
			{
			}
		}

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		private int CalculateWidthOfText(Graphics graphics, Font font, string textToMeasure, int printAreaWidth, out int numberOfCharacters)
		{
			int linesFilled;
			// The unbounded measure yields one line's height, so the bounded measure below is
			// limited to one line and numberOfCharacters reports how many characters fit across
			// the width.
			int fontHeigt = (int)graphics.MeasureString(textToMeasure, font).Height;
			SizeF size = new SizeF(printAreaWidth, fontHeigt);
			return (int)graphics.MeasureString(textToMeasure, font, size, StringFormat.GenericTypographic, out numberOfCharacters, out linesFilled).Width;
		}

		private SizeF CalculateSizeToPrint(Graphics grfx, Font fnt, string txt, int width)
		{
			return grfx.MeasureString(txt, fnt, width, StringFormat.GenericTypographic);
		}

		private void AddTextToList(PrintHeaderTypes printHeader, string textToAdd)
		{
			switch (printHeader)
			{
				case PrintHeaderTypes.MainHeader:
					// A continuation piece from wrapping lacks the marker, so it is re-added to
					// keep every piece of a header printing as a header; the first piece already
					// carries it.
					if (textToAdd.StartsWith(HeaderIndicator))
					{
						_textToPrint.Add(textToAdd);
					}
					else
					{
						_textToPrint.Add(HeaderIndicator + textToAdd);
					}
					break;
				case PrintHeaderTypes.SubHeader:
					if (textToAdd.StartsWith(SubHeaderIndicator))
					{
						_textToPrint.Add(textToAdd);
					}
					else
					{
						_textToPrint.Add(SubHeaderIndicator + textToAdd);
					}
					break;
				case PrintHeaderTypes.Regular:
					_textToPrint.Add(textToAdd);
					break;
			}
		}

		private void AddProcessedText(Graphics graphics, string rawText, Font font, int printAreaWidth, PrintHeaderTypes printHeader)
		{
			int chars;

			string workingText = rawText;
			// Each pass re-measures the remainder, because how many characters fit depends on the
			// characters themselves. Example: 120 characters with 50 fitting gives a 50-character
			// piece, then the remaining 70 are measured again and, if all fit, become the last
			// piece.
			CalculateWidthOfText(graphics, font, workingText, printAreaWidth, out chars);

			while (true)
			{
				if (workingText.Length <= chars)
				{
					AddTextToList(printHeader, workingText);
					break;
				}

				string printedText = workingText.Substring(0, chars);
				AddTextToList(printHeader, printedText);
				workingText = workingText.Substring(chars);
				CalculateWidthOfText(graphics, font, workingText, printAreaWidth, out chars);
			}
		}

		private void GetTextToPrint()
		{
			_textToPrint.Clear();
			IEnumerable<string> splitList = SplitTextToPrint(_stringToPrint);

			// Widths are measured on the main form's screen Graphics, not the printer's.
			using (Graphics graphics = MainApp.App.MainForm.CreateGraphics())
			using (Font mainHeaderFont = GetFontToPrint(PrintHeaderTypes.MainHeader))
			using (Font subHeaderFont = GetFontToPrint(PrintHeaderTypes.SubHeader))
			using (Font regularFont = GetFontToPrint(PrintHeaderTypes.Regular))
			{
				Margins marginBounds = _docToPrint.DefaultPageSettings.Margins;
				// Bounds and margins are in hundredths of an inch; a page 850 wide with left and
				// right margins of 100 gives 650.
				int printAreaWidth = _docToPrint.DefaultPageSettings.Bounds.Width - (marginBounds.Right + marginBounds.Left);

				foreach (string lineToPrint in splitList)
				{
					if (lineToPrint.StartsWith(HeaderIndicator))
					{
						AddProcessedText(graphics, lineToPrint, mainHeaderFont, printAreaWidth, PrintHeaderTypes.MainHeader);
					}
					else if (lineToPrint.StartsWith(SubHeaderIndicator))
					{
						AddProcessedText(graphics, lineToPrint, subHeaderFont, printAreaWidth, PrintHeaderTypes.SubHeader);
					}
					else
					{
						AddProcessedText(graphics, lineToPrint, regularFont, printAreaWidth, PrintHeaderTypes.Regular);
					}
				}
			}
		}

		/// <summary>
		/// ReadLine accepts \r\n, \n or \r endings and adds no empty line for a trailing newline;
		/// an empty string yields no lines, and a null one makes the StringReader constructor
		/// throw.
		/// </summary>
		public static IEnumerable<string> SplitTextToPrint(string stringToPrint)
		{
			List<string> listToPrint = new List<string>();
			using (StringReader reader = new StringReader(stringToPrint))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
					listToPrint.Add(line);
			}

			return listToPrint;
		}

		private Font GetFontToPrint(PrintHeaderTypes printHeaderType)
		{
			switch (printHeaderType)
			{
				case PrintHeaderTypes.MainHeader:
					// A new Font is created on each call, so callers dispose it with using.
					return new Font("Arial", LargestFontSize, FontStyle.Regular);
				case PrintHeaderTypes.SubHeader:
					return new Font("Arial", 12f, FontStyle.Regular);
				case PrintHeaderTypes.Regular:
					return new Font("Arial", 10f, FontStyle.Regular);
				default:
					return new Font("Arial", 10f, FontStyle.Regular);
			}
		}

		private void BeginPrint(object sender, PrintEventArgs e)
		{
			// Runs once per job before the first page, rebuilding the pieces from the current
			// _stringToPrint and page width.
			GetTextToPrint();
		}

		private void PrintDoc(object sender, PrintPageEventArgs e)
		{
			using (Font mainHeaderFont = GetFontToPrint(PrintHeaderTypes.MainHeader))
			using (Font subHeaderFont = GetFontToPrint(PrintHeaderTypes.SubHeader))
			using (Font regularFont = GetFontToPrint(PrintHeaderTypes.Regular))
			{
				int lineCounter = 0;

				// Two positions are kept: yCord steps 10 per piece from the top margin, while
				// runningHeight adds measured heights, and each piece is drawn at the lower of the
				// two, kept 5 below runningHeight. Example: the third piece has yCord Top+20, but
				// with runningHeight at Top+40 it is drawn at Top+45.
				float runningHeight = e.MarginBounds.Top;
				bool isNewPage = false;
				int index = _indexToStartPrint;
				// The loop stops at the end of the list or once CheckNewPage sets isNewPage; the
				// next page then resumes from _indexToStartPrint, not from this local index.
				for (; index < _textToPrint.Count && isNewPage == false; index++)
				{
					// add the line count so we don't duplicate header print when a new page occurs and we reprint the same page
					// also keep it from overlapping
					int yCord = e.MarginBounds.Top + (lineCounter * 10);

					// if running height overlaps the drawn lines start it a little lower
					if (yCord < runningHeight + 5)
						yCord = (int)runningHeight + 5;

					string stringToDraw = _textToPrint[index];

					if (stringToDraw.StartsWith(HeaderIndicator))
					{
						stringToDraw = DrawHeader(e, stringToDraw, mainHeaderFont, yCord, HeaderIndicator);
						runningHeight = DrawLine(e, yCord, index, HeaderIndicator, runningHeight);

						SizeF size = CalculateSizeToPrint(e.Graphics, mainHeaderFont, stringToDraw, e.MarginBounds.Width);
						runningHeight += size.Height;
					}
					else if (stringToDraw.StartsWith(SubHeaderIndicator))
					{
						// Subheaders are drawn 25 lower, and the same 25 is added to runningHeight
						// below.
						yCord += 25;
						stringToDraw = DrawHeader(e, stringToDraw, subHeaderFont, yCord, SubHeaderIndicator);
						runningHeight = DrawLine(e, yCord, index, SubHeaderIndicator, runningHeight);

						SizeF size = CalculateSizeToPrint(e.Graphics, subHeaderFont, stringToDraw, e.MarginBounds.Width);
						runningHeight += 25;
						runningHeight += size.Height;
					}
					else
					{
						e.Graphics.DrawString(stringToDraw, regularFont, Brushes.Black, e.MarginBounds.Left, yCord + 5,
							StringFormat.GenericTypographic);
						SizeF size = CalculateSizeToPrint(e.Graphics, regularFont, stringToDraw, e.MarginBounds.Right);
						runningHeight += size.Height + 5;
					}

					// line counter and is new page are passed by reference
					runningHeight = CheckNewPage(e, runningHeight, ref index, ref lineCounter, ref isNewPage);
				}
			}
		}

		private float CheckNewPage(PrintPageEventArgs e, float runningHeight, ref int index, ref int lineCounter, ref bool isNewPage)
		{
			// A page breaks only once runningHeight reaches the bottom margin and another piece
			// remains, so the piece that crossed the margin is already drawn and the last piece
			// ends the job with HasMorePages false.
			if (runningHeight >= e.MarginBounds.Bottom && index + 1 < _textToPrint.Count)
			{
				runningHeight = e.MarginBounds.Top;
				lineCounter = 0;
				// Stores the next piece's index so the following PrintPage call starts there.
				_indexToStartPrint = ++index;
				isNewPage = true;
				e.HasMorePages = true;
			}
			else
			{
				lineCounter += 1;
				e.HasMorePages = false;
			}
			return runningHeight;
		}

		private string DrawHeader(PrintPageEventArgs e, string stringToDraw, Font printHeaderFont, int yCord, string headerIndicator)
		{
			// Strip headerIndicator off header to be printed
			stringToDraw = stringToDraw.Replace(headerIndicator, "");
			// Replace removes every occurrence of the marker, not only the leading one.
			e.Graphics.DrawString(stringToDraw, printHeaderFont, Brushes.Black, e.MarginBounds.Left, yCord, StringFormat.GenericTypographic);

			return stringToDraw;
		}

		private float DrawLine(PrintPageEventArgs e, int yCord, int index, string headerIndicator, float runningHeight)
		{
			// Draw a line after header only - meaning the next line is not a new header
			if (index + 1 < _textToPrint.Count)
			{
				// Wrapped pieces of one header share the marker, so only the last gets the rule; a
				// subheader after a main header still does, since its marker differs.
				if (!_textToPrint[index + 1].StartsWith(headerIndicator))	// Next line is not a new header
				{
					// The rule sits 25 below the header's top, and 10 is added to runningHeight
					// for it.
					e.Graphics.DrawLine(Pens.Black, e.MarginBounds.Left, yCord + 25, e.MarginBounds.Right, yCord + 25);
					runningHeight += 10;
				}
			}
			return runningHeight;
		}

		private void EndOfPrint(object sender, PrintEventArgs e)
		{
			_indexToStartPrint = 0;
		}

		public void Dispose()
		{
			// Detaches the three handlers attached in InitPrint.
			_docToPrint.BeginPrint -= new PrintEventHandler(BeginPrint);
			_docToPrint.PrintPage -= new PrintPageEventHandler(PrintDoc);
			_docToPrint.EndPrint -= new PrintEventHandler(EndOfPrint);
		}

		public void PrintList(bool showPrintDialog, string stringToPrint)
		{
			if (showPrintDialog)
			{
				using (PrintDialog printDialog = new PrintDialog())
				{
					printDialog.Document = _docToPrint;

					if (printDialog.ShowDialog() == DialogResult.OK)
					{
						// Reapplies saved settings to DefaultPageSettings; the printer chosen in
						// the dialog is kept in PrinterSettings, which this does not change.
						InitDocumentPageSettings();
						// Must be set before Print, because BeginPrint reads it to build the
						// pieces.
						_stringToPrint = stringToPrint;
						_docToPrint.Print();
					}
				}
			}
			else
			{
				InitDocumentPageSettings();
				_stringToPrint = stringToPrint;
				_docToPrint.Print();
			}
		}

		public void PrintPreview(string stringToPrint)
		{
			InitDocumentPageSettings();
			_stringToPrint = stringToPrint;
			PrintPreviewDialog printPreview = new PrintPreviewDialog();
			printPreview.Document = _docToPrint;
			printPreview.WindowState = FormWindowState.Maximized;
			// The preview renders pages through the same three handlers, so BeginPrint and
			// EndOfPrint run for it too.
			printPreview.ShowDialog();
			printPreview.Dispose();
		}

		public void PageSetup()
		{
			PageSetupDialog pageSetup = new PageSetupDialog();
			pageSetup.Document = _docToPrint;
			pageSetup.AllowMargins = true;
			pageSetup.AllowOrientation = true;
			pageSetup.AllowPaper = true;
			pageSetup.AllowPrinter = true;
			// The dialog opens showing the saved values, with the document's margins used when
			// none are saved.
			pageSetup.PageSettings.Margins = Settings.Default.Print_Margins ?? _docToPrint.DefaultPageSettings.Margins;
			pageSetup.PageSettings.Landscape = Settings.Default.Print_Landscape;
			pageSetup.PageSettings.PaperSource = Settings.Default.Print_PaperSource;
			pageSetup.PageSettings.PaperSize = Settings.Default.Print_PaperSize;

			if (pageSetup.ShowDialog() == DialogResult.OK)
			{
				// Accepted choices apply to the document and are saved, so later calls to
				// InitDocumentPageSettings pick them up.
				_docToPrint.DefaultPageSettings = pageSetup.PageSettings;
				_docToPrint.PrinterSettings = pageSetup.PrinterSettings;

				Settings.Default.Print_Margins = pageSetup.PageSettings.Margins;
				Settings.Default.Print_Landscape = pageSetup.PageSettings.Landscape;
				Settings.Default.Print_PaperSource = pageSetup.PageSettings.PaperSource;
				Settings.Default.Print_PaperSize = pageSetup.PageSettings.PaperSize;
				Settings.Default.Save();
			}
		}
	}
}
