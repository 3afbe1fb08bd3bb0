namespace CalroVex.Utils
{
    /// <summary>
    /// Flags or possible settings for the Context of the document
    /// stored in IAppDocEx.Context
    /// </summary>
    public static class DocumentContext
    {
        /// <summary>
        /// These strings are compared by value, so changing one breaks matching with stored
        /// contexts.
        /// </summary>
        public const string None = "None";
        public const string Results = "Results";
        public const string Geometry = "Geometry";
        public const string Experiments = "Experiments";
        public const string History = "History";
        public const string Calibration = "Calibration";
        public const string Diagnostics = "Diagnostics";
        public const string Script = "Script";
    }
}
