/*
 * Printing contracts: header kinds; page-setup settings that save and that move to and from a
 * PrintDocument; a PDF multi-print sequence with an append mode; and Guid lists of scalars to
 * force, suppress or rename when printing.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing.Printing;

#endregion

namespace CalroVex.Utils
{
    #region Enumerations

    public enum PrintHeaderTypes
    {
        MainHeader,
        SubHeader,
        Regular
    }

    #endregion

    public interface IPageSetupSettings
    {
        PaperSize PaperSize
        {
            get;
            set;
        }

        PaperSource PaperSource
        {
            get;
            set;
        }

        bool Landscape
        {
            get;
            set;
        }

        /// <summary>
        /// System.Drawing.Printing.Margins values are in hundredths of an inch.
        /// </summary>
        Margins Margins
        {
            get;
            set;
        }

        void Save();

        void SavePageSetup(PrintDocument printDocument);

        void LoadPageSetup(PrintDocument printDocument);
    }

    public interface IPdfMultiPrinting
    {
        void BeforePrint(string fileName);

        void SetToAppend();

        void AfterPrint();

        void HandlePrintException(Exception e);
    }

    public interface IScalarsPrint
    {
        List<Guid> ScalarsMustPrint
        {
            get;
        }

        List<Guid> ScalarsMustNotPrint
        {
            get;
        }

        List<ScalarNameReplacement> ScalarNameReplacements
        {
            get;
        }
    }
}
