/*
 * Kinds of document view: geometry, plus experiment geometry or sample, each run or not run.
 */
namespace CalroVex.Utils
{
    public enum DocumentViewType
    {
        Unknown = 0,
        Geometry,
        ExperimentGeometryNotRun,
        ExperimentGeometryRun,
        SampleNotRun,
        SampleRun
    }
}
