namespace CalroVex.Utils
{
    /// <summary>
    /// The enum order MUST be preserved.  The order represents an old assumption that Results > Geometry > Procedure.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Members have implicit numbers, so only append new types at the end.
        /// </summary>
        Unknown = 0,
        Results,
        Geometry,
        Procedure,
        Instrument,
        Experiment,
        History,
        Diagnostics,
        ResultsFileList,
        BlocklyScript,
        PythonSource,
        BlocklyPackage
    };
}
