namespace CalroVex.Utils
{
    /// <summary>
    /// IKeyChangeEffected and IKeyedOptionsApp are implemented in the RAPIDApp. This file needs to remain in one place
    /// so that both RapidGUI and RapidApp can reference it. (Circular Reference).
    /// </summary>
    public interface IKeyChangeEffected
    {
        /// <summary>
        /// Called when keyed options change so elements that depend on them update.
        /// </summary>
        void UpdateKeyControledElements();
    }
}
