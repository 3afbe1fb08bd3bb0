/*
 * Holds preference key and folder name strings as public static fields. The fields are not
 * readonly, so any code can reassign them at runtime, and ScriptDocuments holds
 * "AutoPilotDocuments".
 */
using System;
using System.IO;

namespace CalroVex.Utils
{
    public class PreferencesText
    {
        //These are the KnownFolder names.  Do not change them without modifying the existing uses.

        public static String ResultsDocuments = "ResultsDocuments";
        public static String PDFDocuments = "PDFDocuments";
        public static String ReportDocuments = "ReportDocuments";
        public static String Geometries = "Geometries";
        public static String Procedures = "Procedures";

        public static String Directory = "Directory";
        public static String Script = "Script";
        public static String FilterIndex = "FilterIndex";
        public static String MRU = "MRU";
        public static String ScriptDocuments = "AutoPilotDocuments";

    }
}
