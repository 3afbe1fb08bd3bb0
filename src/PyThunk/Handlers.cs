/*
 * Empty enum and interfaces naming PyThunk's analysis handler types.
 */
namespace CalroVex.Utils.PyThunk
{
    public enum TextColumnSeparator
    {
    }

    public interface IAnalysisHandler
    {
    }

    public interface IAnalysisDocBaseHandler
    {
    }
}
