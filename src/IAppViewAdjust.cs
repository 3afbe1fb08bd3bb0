namespace CalroVex.Utils
{
    /// <summary>
    /// Implemented by an IAppView to indicate it's in Adjust mode
    /// </summary>
    public interface IAppViewAdjust
    {
        /// <summary>
        /// Indicates of this view is in adjust mode
        /// </summary>
        bool Adjusting { get; set; }
    }

}
