/*
 * Flow-control commands named Null, Initialize and EndStep.
 */
namespace CalroVex.Utils
{
    public enum FlowControlCommand
    {
        Null,
        Initialize,
        EndStep
    }
}
