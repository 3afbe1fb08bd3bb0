using System;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// The texts and state that the property grid shows for one property, gathered by
    /// LocalizedPropertiesTypeConverter and open to change by a dynamic attributes provider.
    /// </summary>
    /// <remarks>
    /// Sorting a list of these orders the properties by Order, then by Name.
    /// </remarks>
    public class PropertyDescriptionAttributes : IComparable<PropertyDescriptionAttributes>
    {
        /// <summary>
        /// Creates the attributes of the property called name.
        /// </summary>
        public PropertyDescriptionAttributes(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The property's name, which identifies it in the descriptor collection.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The position of the property; lower values come first.
        /// </summary>
        public int Order { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsBrowsable { get; set; }

        /// <summary>
        /// Compares by Order, then by Name, so that properties of equal order keep a fixed order.
        /// </summary>
        public int CompareTo(PropertyDescriptionAttributes other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = Order.CompareTo(other.Order);
            return result != 0 ? result : string.CompareOrdinal(Name, other.Name);
        }
    }
}
