/*
 * Animated-PNG frame operations; the implicit values 0, 1 and 2 follow declaration order.
 */
namespace CalroVex.Utils.PNGLib.Chunks
{
    #region Enumerations

    public enum BlendOps
    {
        APNGBlendOpSource,
        APNGBlendOpOver
    }

    public enum DisposeOps
    {
        APNGDisposeOpNone,
        APNGDisposeOpBackground,
        APNGDisposeOpPrevious
    }

    #endregion
}
