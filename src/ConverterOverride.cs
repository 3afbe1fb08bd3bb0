using System;
using System.Collections.Generic;
using System.Resources;

using Microsoft.Win32;

namespace CalroVex.Utils
{
    /// <summary>
    /// Helper clas for handling language selection
    /// </summary>
    public class ConverterOverride
    {
        /// <summary>
        /// Name of the class type to apply the following overrides for.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Collection of Overrides to apply.
        /// Single item in the dictonary contains the override key and its value.
        /// 
        /// On App start, the application will get the 'resource value' for the key in the 
        /// current language and use it to override the value returned for this key.
        /// </summary>
        public Dictionary<string, string> Overrides;

        /// <summary>
        /// Default constructor. Alos will default the overrides if not supplied.
        /// </summary>
        /// <param name="name">Name of the class or 'type' to apply the overrides to.</param>
        /// <param name="overrides">A dictionary list of keys and resource keys which get applied to override the default text. <see cref="Overrides"/>.</param>
        public ConverterOverride(string name, Dictionary<string, string> overrides = null)
        {
            this.Name = name;
            // A null argument is replaced with an empty dictionary, so Overrides starts non-null;
            // the public field can still be set to null later.
            this.Overrides = overrides;
            if (this.Overrides == null)
            {
                this.Overrides = new Dictionary<string, string>();
            }
        }
    }
}
