/*
 * Attribute that records a string pool name on a class, enum, property or interface; the name
 * passes CheckParameter for null and a minimum length of 1 before it is stored.
 */
using System;

using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Custom attribute to specify the name of the string pool
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Interface)]
    public sealed class StringPoolNameAttribute : Attribute
    {        
        public StringPoolNameAttribute(string stringPoolName)
        {
            CheckParameter.ForNull(stringPoolName);
            CheckParameter.ForMinimum(stringPoolName.Length, 1);
            StringPoolName = stringPoolName;
        }

        public string StringPoolName
        {
            get;
            // Set only by the constructor, so the name stays fixed once the attribute exists.
            private set;
        }
    }
}
