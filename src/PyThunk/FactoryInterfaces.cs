/*
 * Hands out the script bridge's service objects. A type that has a factory exposes it through one
 * property, and the factory has one getter per helper for procedures, data, text output, forms,
 * app, graph, spreadsheet, analysis, analysis forms, transformations, analysis documents and batch
 * work. ITextOutSinkHelper is declared here, and IAppHelper also exposes one.
 */
namespace CalroVex.Utils.PyThunk
{
    public interface IHasPyThunkInterfaceFactory
    {
        IPyThunkInterfaceFactory PyThunkInterfaceFactory
        {
            get;
        }
    }

    public interface IPyThunkInterfaceFactory
    {
        IProcedureHelper ProcHelper
        {
            get;
        }

        IDataHelper DataHelper
        {
            get;
        }

        ITextOutSinkHelper TextOutHelper
        {
            get;
        }

        IFormHandler FormHandler
        {
            get;
        }

        IAppHelper AppHelper
        {
            get;
        }

        IGraphHelper GraphHelper
        {
            get;
        }

        ISpreadsheetHelper SpreadsheetHelper
        {
            get;
        }

        IAnalysisHandler AnalysisHelper
        {
            get;
        }

        IAnalysisFormHandler AnalysisFormHelper
        {
            get;
        }

        /// <summary>
        /// AnalysisHelper and TransformationHelper share the IAnalysisHandler type, so one
        /// interface serves both roles.
        /// </summary>
        IAnalysisHandler TransformationHelper
        {
            get;
        }

        IAnalysisDocBaseHandler AnalysisDocHandler
        {
            get;
        }

        IBatchAnalysis BatchAnalysisHandler
        {
            get;
        }
    }

    public interface IProcedureHelper
    {
        bool CreateNewExperiment();

        bool LoadProcedureFile(string procFileName);

        bool RunProcedure(object proc);

        bool SaveProcedure(object proc, string procFileName);

        bool EditProcedure(object procObj);

        bool EditProcedureStep(object procStepObj);

        object GetActiveDocProcedure();

        bool RunActiveDocument();

        bool MakeExperimentActive();

        /// <summary>
        /// Takes the same four fields as IFormHandler.QuerySampleName, but passes them by value
        /// here.
        /// </summary>
        bool SetSampleInformation(string name, string operatorName, string notes, string project);

        bool SetFocusToExperiment();
    }

    public interface ITextOutSinkHelper
    {
        void StdOutText(string s);

        void StdErrText(string s);

        void FlushStream();
    }
}
