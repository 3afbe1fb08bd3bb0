using System;




namespace CalroVex.Utils
{
    /// <summary>
    /// This is a generic container for viewing the selection.
    /// Views which implement ISupportMultiTracking and/or
    /// ISupportMultiSelection can store any selections into this
    /// class and push the information over to anyone else who is 
    /// listening.
    /// </summary>
    public class ViewSelectionData
    {
        public ViewSelectionData()
        {
            // The default describes an empty selection: no type, an empty Guid, rows 0 to 0 and no
            // matrix data.
            Type = SelectionType.None;
            Variable = System.Guid.Empty;
            StartRow = 0;
            EndRow = 0;
            MatrixSelection = null;
        }
        /// <summary>
        /// A single-row selection, so StartRow and EndRow are both set to rowIn.
        /// </summary>
        public ViewSelectionData(SelectionType typeIn, System.Guid variableIn, int rowIn, object matrixSelectionIn)
        {
            Type = typeIn;
            Variable = variableIn;
            StartRow = rowIn;
            EndRow = rowIn;
            MatrixSelection = matrixSelectionIn;
        }

        /// <summary>
        /// The range is stored as given, with no ordering between start and end enforced.
        /// </summary>
        public ViewSelectionData(SelectionType typeIn, System.Guid variableIn, int rowInStart, int rowInEnd, object matrixSelectionIn)
        {
            Type = typeIn;
            Variable = variableIn;
            StartRow = rowInStart;
            EndRow = rowInEnd;
            MatrixSelection = matrixSelectionIn;
        }


        /// <summary>
        /// The payload's type is left to the view that fills it.
        /// </summary>
        public object MatrixSelection { get; set; }

        public enum SelectionType
        {
            None,

            All,
            Column,
            Row,
            Cell
        }

        public ViewSelectionData.SelectionType Type { get; set; }

        public System.Guid Variable { get; set; }

        public int StartRow { get; set; }
        public int EndRow { get; set; }
    }}
