using System.Drawing.Printing;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Printer queries.
    /// </summary>
    public static class PrintHelper
    {
        /// <summary>
        /// The default printer's name; empty when there is none.
        /// </summary>
        public static string GetDefaultPrinterName()
        {
            PrinterSettings settings = new PrinterSettings();
            return settings.IsValid ? settings.PrinterName : string.Empty;
        }
    }
}
