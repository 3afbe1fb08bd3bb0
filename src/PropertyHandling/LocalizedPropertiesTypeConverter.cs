using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{
	/// <summary>
	/// Implementation of a generic <see cref="TypeConverter"/> that uses localized strings for properties display name
	/// and description.
	/// </summary>
	/// <remarks>
	/// The algorithm used to obtain the strings is the following:
	/// Property's description: it looks for a string with the key &lt;Property display name&gt;_Description.
	/// 	If it is not found, the Description is the Property's description attribute value.
	/// 
	/// Property's display name: the algorithm is the same than for the Description, using the suffix _DisplayName instead of
	/// _Description
	/// 
	/// Property's category: the key is taken from the <see cref="LocalizedCategoryAttribute"/>, otherwise it is
	/// &lt;Category&gt;_Category. If no string is found, the Property's category is used.
	/// </remarks>
    public abstract class LocalizedPropertiesTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns the localized string for a key, or null when none exists. Null is what makes
        /// each lookup below fall back to the descriptor's own text.
        /// </summary>
        protected abstract string GetString(string stringName);

        /// <summary>
        /// Builds the grid's view. Only browsable properties are kept, each one wrapped with
        /// localized texts and ordered by how PropertyDescriptionAttributes compares itself.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
        {
            // Create a new collection object PropertyDescriptorCollection
            PropertyDescriptorCollection allProperties = TypeDescriptor.GetProperties(value, attributes);
            PropertyDescriptorCollection newProperties = new PropertyDescriptorCollection(null);

            List<PropertyDescriptionAttributes> sortProperties = new List<PropertyDescriptionAttributes>();

            // Loop to each property
            foreach (PropertyDescriptor property in allProperties)
            {
                PropertyDescriptionAttributes atts = GetPropertyAttributes(property, value);
                // Properties that are hidden here never reach the grid, including those a dynamic
                // provider hides.
                if (atts.IsBrowsable)
                {
                    sortProperties.Add(atts);
                    // Create a new property descriptor for the current property and add it to newProperties
                    newProperties.Add(new PropertyDescriptorWithAttributes(property, atts));
                }
            }
            // The sort relies on PropertyDescriptionAttributes' own comparison. The names
            // collected next carry that order over to the descriptor collection.
            sortProperties.Sort();
            List<string> names = new List<string>();
            foreach (PropertyDescriptionAttributes atts in sortProperties)
            {
                names.Add(atts.Name);
            }
            // PropertyDescriptorCollection.Sort returns a new collection, with the named
            // properties first in array order. The names are descriptor Names, so each must be
            // unique.
            return newProperties.Sort(names.ToArray());
        }

        /// <summary>
        /// Helper function, returns property attributes using reflection to locate a 
        /// <see cref="LocalizedCategoryAttribute"/>, a <see cref="DynamicAttributesProviderAttribute"/> and a 
        /// <see cref="PropertyOrderAttribute"/>
        /// </summary>
        /// <param name="propertyDescriptor">property whose attributes are returned</param>
        /// <param name="target">object containing the property</param>
        /// <returns><see cref="PropertyDescriptionAttributes"/> with the property attributes</returns>
        private PropertyDescriptionAttributes GetPropertyAttributes(PropertyDescriptor propertyDescriptor, Object target)
        {
            // Collects localized texts, order and ranges for one property. The dynamic provider
            // runs after localization and before range formatting.
            PropertyDescriptionAttributes atts = new PropertyDescriptionAttributes(propertyDescriptor.Name);
            // Check for the custom default attributes
            IntRange intRange = IntRange.Undefined;
            DoubleRange doubleRange = DoubleRange.Undefined;
            DoubleFormatter.DoubleFormat format = default(DoubleFormatter.DoubleFormat);
            int precision = 0;
            string categoryStr = null;
            // Keys are built from the display name, not the property name. DisplayName "Speed"
            // gives "Speed_DisplayName" and "Speed_Description".
            string name = propertyDescriptor.DisplayName + "_DisplayName";
            string description = propertyDescriptor.DisplayName + "_Description";
            int categoryOrder = 0;

            foreach (Attribute attr in propertyDescriptor.Attributes)
            {
                Type attrType = attr.GetType();
                // This is an exact type match, so subclasses of these attributes are ignored. If
                // an attribute appears twice, the last one read wins.
                if (attrType == typeof(LocalizedCategoryAttribute))
                {
                    categoryStr = ((LocalizedCategoryAttribute)attr).CategoryStringPoolName;
                    categoryOrder = ((LocalizedCategoryAttribute)attr).CategoryOrder;
                }
                else if (attrType == typeof(PropertyOrderAttribute))
                {
                    atts.Order = ((PropertyOrderAttribute)attr).Order;
                }
                else if (attrType == typeof(IntValueRangeAttribute))
                {
                    intRange = new IntRange(((IntValueRangeAttribute)attr).Min, ((IntValueRangeAttribute)attr).Max);
                }
                else if (attrType == typeof(DoubleValueRangeAttribute))
                {
                    doubleRange = new DoubleRange(((DoubleValueRangeAttribute)attr).Min, ((DoubleValueRangeAttribute)attr).Max);
                    format = ((DoubleValueRangeAttribute)attr).Format;
                    precision = ((DoubleValueRangeAttribute)attr).Precision;
                }
            }
            if (categoryStr == null)
            {
                // Category "Misc" gives the key "Misc_Category".
                categoryStr = propertyDescriptor.Category + "_Category";
            }
            atts.DisplayName = (GetString(name) ?? propertyDescriptor.DisplayName);
            atts.Description = (GetString(description) ?? propertyDescriptor.Description);
            atts.Category = (GetString(categoryStr) ?? propertyDescriptor.Category);
            atts.IsReadOnly = propertyDescriptor.IsReadOnly;
            atts.IsBrowsable = propertyDescriptor.IsBrowsable;

            // Check for the DynamicAttributesProviderAttribute in order to serve properties with dynamic properties
            DynamicAttributesProviderAttribute dapAttr =
                (DynamicAttributesProviderAttribute)propertyDescriptor.Attributes[typeof(DynamicAttributesProviderAttribute)];
            // The provider may change any field of atts, including IsBrowsable and Description.
            // That is why it must run before the browsable and placeholder checks below.
            if (dapAttr != null)
            {
                MethodInfo dapMethod = dapAttr.GetDynamicAttributesProvider(target);
                if (dapMethod != null)
                {
                    // Invoked by reflection with atts as the only argument. Exceptions thrown by
                    // the provider arrive wrapped in TargetInvocationException.
                    dapMethod.Invoke(target, new object[] { atts });
                }
            }

            if (atts.IsBrowsable)
            {
                if (atts.Description != null)
                {
                    // {0} receives the minimum and {1} the maximum, and an int range wins over a
                    // double range. Example: "From {0} to {1}" with range 1..100 gives "From 1 to
                    // 100". A placeholder index above 1 throws FormatException.
                    if (atts.Description.Contains("{0}"))                    
                    {
                        if (intRange.Valid)
                        {
                            atts.Description = string.Format(atts.Description,
                                intRange.Min.ToString(System.Globalization.CultureInfo.CurrentCulture),
                                intRange.Max.ToString(System.Globalization.CultureInfo.CurrentCulture));
                        }
                        else if (doubleRange.Valid)
                        {
                            atts.Description = string.Format(atts.Description,
                                DoubleFormatter.Format(doubleRange.Min, format, 0, precision, true),
                                DoubleFormatter.Format(doubleRange.Max, format, 0, precision, true));
                        }
                    }
                }
            }

            // Leading tabs put lower CategoryOrder values first when category names are compared
            // ordinally: order 0 gets 10 tabs, order 3 gets 7. An order above 10 makes the count
            // negative and throws ArgumentOutOfRangeException.
            string catPrefix = new string('\t', 10 - categoryOrder);
            atts.Category = catPrefix + atts.Category;
            return atts;
        }
    }
}
