using System;

namespace CalroVex.Utils
{
    /// <summary>
    /// IKeyChangeEffected and IKeyedOptionsApp are implemented in the RAPIDApp. This file needs to remain in one place
    /// so that both RapidGUI and RapidApp can reference it. (Circular Reference).
    /// </summary>

    public interface IKeyedOptionsApp
    {
        /// <summary>
        /// options is a bit mask of keyed option flags.
        /// </summary>
        bool IsOptionKeysEnabled(long options);
        string GetKeyedOptionsString();

        event EventHandler KeyedOptionsChanged;

        /// <summary>
        /// Checks whether the keyed options allow running, separate from whether they are enabled.
        /// </summary>
        bool CanRunKeyedOptions(long options);

    }
}
