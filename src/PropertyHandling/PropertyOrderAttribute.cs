using System;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Attribute for defining the order of properties
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyOrderAttribute : Attribute
    {
        /// <summary>
        /// Read by LocalizedPropertiesTypeConverter into PropertyDescriptionAttributes.Order. It is
        /// only found by exact attribute type.
        /// </summary>
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }

        /// <summary>
        /// Property order
        /// </summary>
        public int Order
        {
            get;
            private set;
        }
    }
}
