using System;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Exception thrown when there is a problem with the dymanic properties descriptions providers.
    /// </summary>
    public class PropertyException : Exception
    {
        /// <summary>
        /// Caught in PropertyDescriptorWithAttributes.SetValue and shown as a warning instead of
        /// propagating.
        /// </summary>
        public PropertyException(string message)
            : base(message)
        {
        }
    }
}
