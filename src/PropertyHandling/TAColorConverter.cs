using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Provides a <see cref="TypeConverter"/> for working with the <see cref="TAColorProperty"/>
	/// colors.
    /// </summary>
    public class TAColorConverter : TypeConverter
    {
        /// <summary>
        /// Separate locks guard the two lazily built caches. Both caches are static and shared by
        /// all converter instances.
        /// </summary>
        private static readonly Object ColorConstantsLock;
        private static readonly Object ValuesLock;
        /// <summary>
        /// Volatile, so a thread that skips the lock sees the table only after it has been fully
        /// filled.
        /// </summary>
        private static volatile Hashtable _colorConstants;
		private static StandardValuesCollection _values;
        
        static TAColorConverter()
        {
            ColorConstantsLock = new Object();
            ValuesLock = new Object();
        }

        /// <summary>
        /// Gets a collection of color constants hashed by name.
        /// </summary>
        private static Hashtable Colors
        {
            get
            {
                // Names are localized once, when the table is built. Later culture changes are not
                // reflected.
                if (_colorConstants == null)
                {
                    lock (ColorConstantsLock)
                    {
                        if (_colorConstants == null)
                        {
                            // Keys are localized names compared ordinally and case-insensitively,
                            // so "red" and "Red" find the same entry.
                            Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);

							// Get the named colors for this converter
							FillConstants(hash, typeof(Color));
							
							// Published only after filling, so readers outside the lock never see
							// a partial table.
							_colorConstants = hash;
						}
                    }
                }

                return _colorConstants;
            }
        }

        /// <summary>
        /// Determines if this converter can convert an object of the given source type using the context.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="sourceType">source</param>
        /// <returns>if conversion is possible</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }
        
        /// <summary>
        /// Determines if this converter can convert an object to the given destination type using the context.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="destinationType">destination</param>
        /// <returns>if conversion is possible</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor lets designer serialization write code that recreates the color.
            if (destinationType == typeof(InstanceDescriptor))               
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts from the string.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="culture">culture</param>
        /// <param name="value">value to convert</param>
        /// <returns>converted value</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string text))
            {
                return base.ConvertFrom(context, culture, value);
            }

            // Blank or whitespace-only text yields an empty color rather than an error.
            string str = text.Trim();
            if (str.Length == 0)
            {
                return new TAColorProperty(Color.Empty);
            }

            // Localized names are tried first. A hit returns the stored TAColorProperty itself.
            object namedColor = GetNamedColor(str);
            if (namedColor == null)
            {
                // Use the list separator of the culture for parsing
                if (culture == null)
                {
                    culture = CultureInfo.CurrentCulture;
                }
                // Only the first character of the culture's list separator is used.
                char sep = culture.TextInfo.ListSeparator[0];
                bool systemColorsOnly = true;

                if (str.IndexOf(sep) == -1)
                {
                    // could be an HTML style name
                    if (str.Length >= 2 && (str[0] == '\'' || str[0] == '"') && str[0] == str[str.Length - 1])
                    {
                        // Quoted text such as 'Red' or "Red" has its quotes stripped and goes to
                        // Color.FromName.
                        namedColor = Color.FromName(str.Substring(1, str.Length - 2));
                        systemColorsOnly = false;
                    }
                }
                else
                {
                    // Components joined by the separator, as ConvertTo writes them: R, G, B, or
                    // A, R, G, B with alpha first.
                    string[] parts = str.Split(sep);
                    int[] values = new int[parts.Length];
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
                    for (int i = 0; i < parts.Length; i++)
                    {
                        values[i] = (int)converter.ConvertFromString(context, culture, parts[i].Trim());
                    }

                    if (values.Length == 3)
                    {
                        namedColor = Color.FromArgb(values[0], values[1], values[2]);
                    }
                    else if (values.Length == 4)
                    {
                        namedColor = Color.FromArgb(values[0], values[1], values[2], values[3]);
                    }
                }

                if (namedColor != null && systemColorsOnly)
                {
                    // We need to replace the returned Color with one from our storage, because
                    // we might have stripped the Name when serializing the SystemColors.
                    int color = ((Color)namedColor).ToArgb();
                    foreach (TAColorProperty c in Colors.Values)
                    {
                        if (c.Color.ToArgb() == color)
                        {
                            namedColor = c.Color;
                            break;
                        }
                    }
                }
            }
            else
            {
                return (TAColorProperty)namedColor;
            }

            if (null == namedColor)
            {
                // Text that is neither a name nor three or four components ends up here.
                throw new ArgumentException(string.Format(utilResources.InvalidColor, str));
            }

            return new TAColorProperty((Color)namedColor);
        }
        
        /// <summary>
        /// Converts to a string
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="culture">culture</param>
        /// <param name="value">value</param>
        /// <param name="destinationType"> target type</param>
        /// <returns>converted value</returns>
        public override object ConvertTo(ITypeDescriptorContext context,
                                        CultureInfo culture, object value, Type destinationType)
        {
            // destinationType is checked before value is inspected, so a null type throws for any
            // value.
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if (value is TAColorProperty property)
            {
                Color c =  property.Color;

                if (destinationType == typeof(string))
                {
                    // Empty converts to an empty string, which ConvertFrom turns back into
                    // Color.Empty.
                    if (c == Color.Empty)
                    {
                        return string.Empty;
                    }
                    else if (c.IsKnownColor && !c.IsSystemColor && c != Color.Transparent)
                    {
                        // Reverse lookup by scanning the table, which holds these colors. System
                        // colors and Transparent print their components below.
                        return FindColorName(c);
                    }
                    else
                    {
                        if (culture == null)
                        {
                            culture = CultureInfo.CurrentCulture;
                        }
                        // Other colors print their components joined by the list separator plus a
                        // space. With separator ",", A=128, R=10, G=20, B=30 gives "128, 10, 20,
                        // 30"; an opaque color gives "10, 20, 30".
                        string sep = culture.TextInfo.ListSeparator + " ";
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
                        if (converter != null)
                        {
                            int nr = 0;
                            string[] text;

                            // Alpha takes the first slot when present. nr tracks the next free
                            // slot, so R, G and B follow it.
                            if (c.A < 255)
                            {
                                // only include A if not opaque
                                text = new string[4];
                                text[nr++] = converter.ConvertToString(context, culture, c.A);
                            }
                            else
                            {
                                text = new string[3];
                            }

                            text[nr++] = converter.ConvertToString(context, culture, c.R);
                            text[nr++] = converter.ConvertToString(context, culture, c.G);
                            text[nr] = converter.ConvertToString(context, culture, c.B);

                            return string.Join(sep, text);
                        }
                    }
                }
                else if (destinationType == typeof(InstanceDescriptor))
                {
                    MemberInfo member;
                    object[] args = null;

                    // Order matters: system colors also report IsKnownColor, so they must be
                    // tested first to be referenced through SystemColors.
                    if (c.IsEmpty)
                    {
                        member = typeof(Color).GetField("Empty");
                    }
                    else if (c.IsSystemColor)
                    {
                        member = typeof(SystemColors).GetProperty(c.Name);
                    }
                    else if (c.IsKnownColor)
                    {
                        member = typeof(Color).GetProperty(c.Name);
                    }
                    else if (c.A != 255)
                    {
                        // Translucent colors take the four-argument FromArgb before the named
                        // check, so alpha is kept.
                        member = typeof(Color).GetMethod("FromArgb", new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) });
                        args = new object[] { c.A, c.R, c.G, c.B };
                    }
                    else if (c.IsNamedColor)
                    {
                        member = typeof(Color).GetMethod("FromName", new Type[] { typeof(string) });
                        args = new object[] { c.Name };
                    }
                    else
                    {
                        member = typeof(Color).GetMethod("FromArgb", new Type[] { typeof(int), typeof(int), typeof(int) });
                        args = new object[] { c.R, c.G, c.B };
                    }

                    if (member != null)
                    {
                        return new InstanceDescriptor(member, args);
                    }

                    // Reached when the member lookup by name finds nothing.
                    return null;
                }

            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
                
        /// <summary>
        /// Gets a collection of standard values for the data type this converter is designed for 
        /// when provided with a TAColorProperty type context.
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>values for the UI selection</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Built once under the lock and shared by every instance, sorted by localized name
            // with ColorComparer.
            if (_values == null)
            {
                lock (ValuesLock)
                {
                    if (_values == null)
                    {
                        // Extract the values into an array list sorted by localized name.
                        ArrayList list = new ArrayList();
                        list.AddRange(Colors.Values);
                        
                        list.Sort(0, list.Count, new ColorComparer());
                        Trace.WriteLine("Create values - " + list.Count);
                        _values = new StandardValuesCollection(list.ToArray());
                    }
                }
            }

            return _values;
        }

        /// <summary>
        /// Gets if this object supports a standard set of values that can be picked from a list
        /// using the specified context.
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>true - this object supports a standard set of values</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

		///<summary>
		///Gets the colors name given its string value. This is acquired from the resources.
		/// </summary>
		/// <param name="name">name to use</param>
		/// <returns>localized name</returns>
        public static string GetColorString(string name)
        {
            // The key is "Color_" plus the color's name, e.g. "Color_Red", looked up in
            // utilResources.Culture.
            string result = utilResources.ResourceManager.GetString("Color_" + name, utilResources.Culture);

            if (string.IsNullOrEmpty(result))
            {
                Trace.WriteLine("String missing - " + name + " in " + utilResources.ResourceManager.BaseName);
                // A missing or empty resource gives text like "nullStr(Red)" instead of null, so
                // each color still has a distinct table key.
                result = "nullStr(" + name + ")";
            }

            return result;
        }

		/// <summary>
		/// Gets the named color value given its string value
		/// </summary>
		/// <param name="name">the colors string name</param>
		/// <returns>color value</returns>
		internal static object GetNamedColor(string name)
		{
			// Case-insensitive lookup by localized name. Returns null when the name is absent.
			return Colors[name];
		}
		
		///<summary>
		/// Gets the Color's value given its string name
		/// </summary>
		/// <param name="color">color to use</param>
		/// <returns>localized name</returns>
		internal static string FindColorName(Color color)
		{
			// Linear scan using Color equality, so the name and known-color state must match as
			// well as ARGB. The first match is returned.
			foreach (DictionaryEntry de in Colors)
			{
				if ((((TAColorProperty)de.Value).Color == color) )
				{
					return (string)de.Key;
				}
			}
			return String.Empty;
		}

        /// <summary>
        /// Fills the hash with the names of color constants.
        /// </summary>
        /// <param name="hash">hash table</param>
        /// <param name="enumType">color constants type</param>
        private static void FillConstants(Hashtable hash, Type enumType)
        {
            // GetProperties() without flags returns public instance and static properties.
            foreach (PropertyInfo p in enumType.GetProperties())
            {
                if (p.PropertyType == typeof(Color))
                {
                    MethodInfo method = p.GetGetMethod();
                    if (method != null)
                    {
                        MethodAttributes methodAttributes = method.Attributes;
                        // FamANDAssem (2) | Family (4) equals Public (6), so the test selects
                        // getters that are both public and static.
                        const MethodAttributes MethodStaticAllAccess = MethodAttributes.FamANDAssem | 
                                                                       MethodAttributes.Family |
                                                                       MethodAttributes.Static;

                        if ((methodAttributes & MethodStaticAllAccess) == MethodStaticAllAccess)
                        {
                            // Because these are Colors we can pass in a null for the "this" pointer
                            // for the static method invoke
                            object[] args = null;
                            Color c = (Color)p.GetValue(null, args); 
                            // Transparent is left out of the table.
                            if (c != Color.Transparent)
                            {
                                string strName = GetColorString(p.Name);
                                // When two colors share a localized name, only the last one
                                // written is kept.
                                hash[strName] = new TAColorProperty(c);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares two <see cref="TAColorProperty"/> objects by their localized color names.
        /// </summary>
        private class ColorComparer : IComparer
        {
            public int Compare(Object left, Object right)
            {
                // Both arguments must be TAColorProperty. Localized names are compared
                // case-sensitively under the invariant culture.
                TAColorProperty leftProperty = (TAColorProperty)left;
                TAColorProperty rightProperty = (TAColorProperty)right;

                return string.Compare(GetColorString(leftProperty.Color.Name), GetColorString(rightProperty.Color.Name), false, CultureInfo.InvariantCulture);
            }
        }
    }
}
