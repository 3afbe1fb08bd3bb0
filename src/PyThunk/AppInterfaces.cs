/*
 * Application services reached from the script bridge: analysis-form selection, UI and report
 * helpers, batch analysis from templates, cloning of graph and analysis settings, document loading
 * and export, and input forms and media playback. IPyThunkInterfaceFactory hands out several of
 * these through its getters, and many operations take an IAppDoc and report success as bool.
 */
#region Using directives

using System;
using System.Collections.Generic;

using CalroVex.CommonComponents.General;

#endregion

namespace CalroVex.Utils.PyThunk
{
    public interface IAnalysisFormHandler
    {
        bool QueryAnalysisForm(object model);

        string SelectModelFromList(List<string> modelList);

        bool ApplyAnalysisTemplate(IAppDoc doc, string analysisPath);

        bool InvokeApplyAnalysisTemplate(IAppDoc doc, string analysisPath);
    }

    public interface IAppHelper
    {
        void SetUIEnabled(bool bEnabled);

        bool UIEnabled
        {
            get;
        }

        void SetAutoPilotRibbon();

        List<string> MenuCmdList
        {
            get;
        }

        bool BuildReport(string templateFileName, IAppDoc doc);

        bool PrintPDFToFile(string pdfFileName);

        bool AddReportText(string reportText, IAppDoc doc);

        bool InsertReportToken(IAppDoc doc, ReportToken iToken);

        bool RemoveViewType(IAppDoc doc, AppViewType viewType);

        ITextOutSinkHelper TriosTextOutSinkHelper
        {
            get;
        }
    }

    public interface IBatchAnalysis
    {
        bool CloneFromTemplate(IAppDoc doc, string templateFileName);

        List<Guid> CreateAnalysisDocsFromTemplate(string templateFileName);

        bool WaitAnalysis(IAppDoc doc, List<Guid> analysisTypeIds);

        bool AddAnalysisToDoc(IAppDoc srcDoc, string analysisFileName);

        bool AddStepAnalysisToDoc(IAppDoc srcDoc, string analysisFileName);
    }

    public interface ICloneSet
    {
        bool CanClone(IAppDoc doc);

        bool CloneGraphAndAnalysis(IAppDoc doc);
    }

    public interface IDataHelper
    {
        bool YesToAll
        {
            get;
            set;
        }

        bool NoToAll
        {
            get;
            set;
        }

        IAppDoc LoadDocument(string fileName);

        IAppDoc LoadHiddenDocument(string fileName);

        IAppDoc CreateNewDocument();

        bool AddDocumentToFileManager(IAppDoc doc);

        bool IsDocumentLoaded(string fileName);

        /// <summary>
        /// The out fullFileName must be assigned by every implementation before it returns
        /// normally, as C# requires.
        /// </summary>
        bool IsDocumentLoadedEx(string fileName, out string fullFileName);

        bool DisplayDocument(IAppDoc doc);

        /// <summary>
        /// promptForSave defaults to false, and that default is compiled into each call site that
        /// omits it.
        /// </summary>
        bool CloseResultsDoc(IAppDoc doc, bool promptForSave = false);

        int ActiveZoneIndex(IAppDoc doc);

        /// <summary>
        /// These three methods each take a Guid and return a string, one for variables, one for
        /// variables in short form and one for scalars.
        /// </summary>
        string VariableIdToName(Guid id);

        string VariableIdToShortName(Guid id);

        string ScalarIdToName(Guid id);

        /// <summary>
        /// The instrument type and procedure type are passed as strings together with extendedFlag,
        /// and the result is a list of Guids.
        /// </summary>
        List<Guid> BuildAbstractSignalList(string instrumentTypeName, string procedureTypeString, bool extendedFlag);

        bool ExportFileToText(IAppDoc doc, string fileName);

        object LoadProcedureFromFile(string fileName);

        bool ExportFileToExcel(IAppDoc doc, string destDirectory, TextColumnSeparator sep, bool useWorkSheets, bool showParameters);

        bool ExportToText(IAppDoc doc, string destDirectory, TextColumnSeparator sep, bool showParameters);

        bool ExportToXml(IAppDoc doc, string destDirectory, bool useIUPAC);

        string DataPath
        {
            get;
        }

        IAppDoc ActiveResultsDoc
        {
            get;
        }
    }

    public interface IFormHandler
    {
        /// <summary>
        /// The input-form methods are typed by result: string, int or double, each with a default
        /// of the same type. GetInputFormButton takes the button captions as a string array and
        /// returns a string.
        /// </summary>
        string GetInputFormString(string formTitle, string formPrompt, string formDefault);

        int GetInputFormInt(string formTitle, string formPrompt, int formDefault);

        double GetInputFormDouble(string formTitle, string formPrompt, double formDefault);

        string GetInputFormButton(string formTitle, string formPrompt, string[] buttonStrings);

        void PlayVideo(string videoFileName);

        void PlayAudio(string audioFileName);

        void PlaySystemSound(SystemSoundType soundType);

        bool RunInstrumentCalibration(object calFormObject);

        /// <summary>
        /// All four fields are passed by ref, so callers supply current values and read any changes
        /// back from the same variables.
        /// </summary>
        bool QuerySampleName(ref string sampleName, ref string operatorName, ref string notes, ref string project);

        void DisplayNotification(object notificationObj);

        /// <summary>
        /// Takes an exception type name and trace-back lines as strings, not an Exception object.
        /// </summary>
        void DisplayException(string exType, string[] traceBack);
    }
}
