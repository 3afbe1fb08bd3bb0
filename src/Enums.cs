/*
 * Plain choice enums for file opening, results-document creation, results-document kind and
 * saving. Each starts at 0 with its first member, so an unset value reads as NoAction,
 * ResultsOrExperiment or No.
 */
namespace CalroVex.Utils
{
    #region Enumerations

    public enum OnFileOpen
    {
        NoAction,
        Display
    }

    public enum ResultsDocCreationType
    {
        NoAction,
        Add,
        AddDisplay,
        CreateViews,
        CreateViewsAdd,
        CreateViewsAddDisplay
    }

    public enum ResultsDocType
    {
        ResultsOrExperiment,
        Overlay,
        Analysis,
        Report
    }

    public enum SaveProperties
    {
        No,
        Yes
    }

    #endregion
}
