/*
 * Graph and spreadsheet contracts for the script bridge. The graph helper reads the view state,
 * sets variables, axes and window widths, sends zones to graphs, overlays and spreadsheets, adds
 * derivatives and smoothing, and stamps selections. Small helpers cover graph tabs and
 * spreadsheets.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;

#endregion

namespace CalroVex.Utils.PyThunk
{
    #region Enumerations

    /// <summary>
    /// X is 0, and the four Y axes follow as 1 to 4.
    /// </summary>
    public enum GraphAxisId
    {
        X,
        YLeft,
        YRight,
        Y2Left,
        Y2Right
    }

    public enum StampType
    {
        StepName,
        XYValue,
        Statistics
    }

    #endregion

    public interface IGraphHelper
    {
        bool AddAnnotationToActiveGraph(string annotationText, string color, int x, int y);

        Bitmap GetActiveGraphBitmap();

        /// <summary>
        /// Takes one X variable as a string and a list of names for each Y axis, matching the four
        /// Y members of GraphAxisId.
        /// </summary>
        bool SetActiveGraphVariables(string xVars, List<string> yLeftVars, List<string> yRightVars, List<string> y2LeftVars, List<string> y2RightVars);

        bool IsGraphView
        {
            get;
        }

        bool IsSpreadsheetView
        {
            get;
        }

        bool HasGraphSelection
        {
            get;
        }

        bool IsOverlayView
        {
            get;
        }

        int OverlayCount
        {
            get;
        }

        List<object> BuildOverlayZoneList();

        bool SelectOverlayZone(object zoneObj);

        bool ApplyAnalysisToOverlayZone(object zoneObj, string modelName);

        void SetAxisLog(GraphAxisId axisId, bool bLog);

        void SetAxisAutoScale(GraphAxisId axisId);

        bool SelectVariable(string signalName);

        /// <summary>
        /// A signal can be selected by name alone, by an int index range or by a double value
        /// range.
        /// </summary>
        bool SelectVariableIndices(string signalName, int minIndex, int maxIndex);

        bool SelectVariableRange(string signalName, double minValue, double maxValue);

        void SetAxisScale(GraphAxisId axisId, double minValue, double maxValue);

        bool LoadGraphVariables(string fileName);

        bool LoadGraphSettings(string fileName);

        /// <summary>
        /// Four zone operations take an int zoneIndex, and SendZoneIdActiveGraph takes a Guid.
        /// getZoneId takes a file name and an index and returns a Guid.
        /// </summary>
        bool SendZoneToNewGraph(IAppDoc doc, int zoneIndex);

        bool SendZoneToActiveGraph(IAppDoc doc, int zoneIndex);

        bool GraphRemoveStepIndex(IAppDoc doc, int zoneIndex);

        bool SendZoneIdActiveGraph(IAppDoc doc, Guid zoneId);

        void SendAllToNewOverlay(List<IAppDoc> docs);

        IAppDoc CreateNewOverlay();

        IAppDoc CreateNewControlChart();

        bool SendZoneToNewSpreadsheet(IAppDoc doc, int zoneIndex);

        void AddDerivative(Guid xVariable, bool adjust);

        void AddSecondDerivative(Guid xVariable, bool adjust);

        double DerivativeWindow
        {
            get;
            set;
        }

        double SecondDerivativeWindow
        {
            get;
            set;
        }

        void SmoothSignal(Guid xVariable, bool adjust);

        double SmoothingWindow
        {
            get;
            set;
        }

        /// <summary>
        /// StampSelectedData is overloaded: it takes either free text or a StampType that picks
        /// step name, XY value or statistics.
        /// </summary>
        bool StampSelectedData(string annotationText);

        bool StampSelectedData(StampType stampType);

        bool HandleGraphVariablesForm();

        ICloneSet CloneAnalysis(IAppDoc doc);

        List<object> BuildGraphCuves();

        Guid getZoneId(string fileName, int zoneIndex);

        bool CanViewUseModel(IAppViewSettings vs, Guid modelId);

        bool RemoveAllViews(IAppDoc doc);
    }

    public interface IGraphTabHelper
    {
        void LoadGraphVariables(string filename);

        void LoadGraphSettings(string filename);
    }

    public interface ISpreadsheetHelper
    {
        bool IsSpreadsheetView
        {
            get;
        }

        bool LoadSpreadsheetVariables(string fileName);
    }
}
