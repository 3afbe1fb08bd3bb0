using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Text;
using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Extends <see cref="EnumConverter"/> by providing support for localized string values, using a
    /// <see cref="ResourceManager">ResourceManager</see>.
    /// </summary>
    public class LocalizedEnumConverter : EnumConverter
    {
        #region Constructors

        /// <summary>
        /// Creates a new <see cref="LocalizedEnumConverter"/> instance, specifying the enum type and the
        /// resource manager from which to retrieve localized strings for display.
        /// </summary>
        /// <param name="type">The enum type.</param>
        /// <param name="resourceManager">The resource manager to use to get localized strings.</param>
        /// <param name="resourceCulture">The resource culture to use to get localized strings.</param>
        /// <exception cref="ArgumentNullException">The resourceManager is null.</exception>
        public LocalizedEnumConverter(Type type, ResourceManager resourceManager, CultureInfo resourceCulture) : base(type)
        {
            // Only resourceManager is checked. The type is validated by the EnumConverter base
            // constructor.
            CheckParameter.ForNull(resourceManager, null);

            _type = type;
            _resourceManager = resourceManager;
            _resourceCulture = resourceCulture;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns whether the collection of standard values returned from
        /// <see cref="System.ComponentModel.TypeConverter.GetStandardValues"/> is an exclusive list.
        /// </summary>
        /// <param name="context">
        /// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
        /// You can use this object to get additional information about the environment
        /// this converter is being invoked from. This can be null, so always check.
        /// </param>
        /// <returns>
        /// true because the list returned from <see cref="System.ComponentModel.TypeConverter.GetStandardValues"/> is
        /// an exclusive list of possible values, using the <see cref="System.ComponentModel.TypeConverter.IsValid"/> method.
        /// </returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the property grid offers only the listed localized values and no free
            // text.
            return (true);
        }

        /// <summary>
        /// Returns whether this object supports a standard set of values that can be picked from a list,
        /// using the specified context.
        /// </summary>
        /// <param name="context">
        /// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
        /// You can use this object to get additional information about the environment
        /// this converter is being invoked from. This can be null, so always check.
        /// </param>
        /// <returns>
        /// true because <see cref="System.ComponentModel.TypeConverter.GetStandardValues"/> should be called to find a common set
        /// of values the object supports.
        /// </returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return (true);
        }

        /// <summary>
        /// Retrieves a collection containing a set of standard values for the data type this validator is designed for.
        /// </summary>
        /// <remarks>
        /// This is used to do things like fill a list in a properties browser.
        /// </remarks>
        /// <param name="context">
        /// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
        /// You can use this object to get additional information about the environment
        /// this converter is being invoked from. This can be null, so always check.
        /// </param>
        /// <returns>
        /// A <see cref="System.ComponentModel.TypeConverter.StandardValuesCollection"/> containing a standard set of valid values,
        /// or null if the data type does not support a standard set of values.
        /// </returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The lists are built once, on the first call, and cached for the life of the
            // converter. The context passed on that first call decides their contents.
            if (_values == null)
            {
                // If the base returns null, _values stays null and the base is asked again on
                // every call.
                _values = base.GetStandardValues(context);
                if (_values != null)
                {
                    string[] localizedValues = new string[_values.Count];
                    for (int i = 0; i < _values.Count; i++)
                    {
                        object value = _values[i];
                        // The resource key is "<EnumTypeName>_<MemberName>", e.g.
                        // "Alignment_Left". A combined flags value formats as "A, B", which gives
                        // the key "Alignment_A, B".
                        string name = _type.Name + @"_" + Enum.Format(_type, value, @"G");
                        localizedValues[i] = GetString(name);
                        if (string.IsNullOrEmpty(localizedValues[i]))
                        {
                            localizedValues[i] = Enum.Format(_type, value, @"G");
                        }
                    }
                    // _localizedValues[i] is the display text for _values[i]. Every lookup below
                    // relies on the two lists having the same order and length.
                    _localizedValues = new StandardValuesCollection(localizedValues);
                }
            }
            return (_localizedValues ?? _values);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Gets the string resource for the specified name, or a placeholder string if there is no corresponding resource
        /// string.
        /// </summary>
        /// <param name="name">The name for which to get the string resource.</param>
        /// <returns>The string resource.</returns>
        protected virtual string GetString(string name)
        {
            // Missing or empty resources yield "nullStr(name)" instead of null, so callers always
            // get text.
            string result = _resourceManager.GetString(name, _resourceCulture);
            if (string.IsNullOrEmpty(result))
            {
                // The following intentionally write the string regardless of whether a listener or logger is present.
                Trace.WriteLine("String missing - " + name + " in " + _resourceManager.BaseName);
                result = @"nullStr(" + name + @")";
            }
            return (result);
        }

        /// <summary>
        /// Converts the given value to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            if (stringValue != null)
            {
                // This call fills the cached lists before they are read.
                GetStandardValues(context);
                if (_localizedValues != null)
                {
                    try
                    {
                        // A comma marks a flags combination, as written by ConvertTo with ", "
                        // between parts.
                        if (stringValue.IndexOf(',') != -1)
                        {
                            long enumCode = 0;

                            string[] arrayValue = stringValue.Split(new char[] { ',' });

                            // Each part is a localized name, as ConvertTo writes it, or an enum name.
                            foreach (string s in arrayValue)
                            {
                                // Each trimmed part goes back through this method, so a part can
                                // be a localized name or, failing that, a plain enum name. The
                                // parts are ORed together, e.g. parts worth 1 and 4 give 5.
                                enumCode |= Convert.ToInt64(ConvertFrom(context, culture, s.Trim()), culture);
                            }

                            // ToObject builds the value from the combined bits, even if no single
                            // member equals them.
                            return Enum.ToObject(_type, enumCode);
                        }

                        // The match is exact and case-sensitive against the localized texts.
                        for (int i = 0; i < _localizedValues.Count; i++)
                        {
                            if (stringValue == ((string)_localizedValues[i]))
                            {
                                return (_values[i]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including one inside a nested part, is rethrown as a
                        // FormatException whose message is the literal text
                        // "ConvertInvalidPrimitive", with the cause as inner exception.
                        throw new FormatException(@"ConvertInvalidPrimitive", ex);
                    }
                }
            }
            // Strings that match no localized text fall through to EnumConverter, which parses
            // enum member names.
            return (base.ConvertFrom (context, culture, value));
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type" /> to convert the <paramref name="value" /> parameter to.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="destinationType" /> parameter is null.</exception>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is Enum)
            {
                if (destinationType == typeof(string))
                {
                    GetStandardValues(context);
                    if (_localizedValues != null)
                    {
                        Type valueType = Enum.GetUnderlyingType(_type);
                        // The value is converted to the underlying integral type before
                        // formatting. Enum.Format accepts either that type or the enum itself.
                        if (value.GetType() != valueType)
                            value = Convert.ChangeType(value, valueType, culture);
                        string valueString = Enum.Format(_type, value, "G");
                        // The first pass looks for a standard value whose formatted name matches
                        // the whole value, including a combined name such as "A, B".
                        for (int i = 0; i < _values.Count; i++)
                        {
                            object standardValue = _values[i] ;
                            string valueIString = standardValue as string;
                            if (valueIString != null)
                            {
                                if (valueString == valueIString)
                                {
                                    return (_localizedValues[i]);
                                }
                            }
                            else
                            {
                                string valueIString2 = Enum.Format(_type, standardValue, "G");
                                if (valueString == valueIString2)
                                {
                                    return (_localizedValues[i]);
                                }
                            }
                        }

						// The second pass maps each flag name separately and joins the localized
						// texts with ", ", so ConvertFrom can split them again.
						string[] strValues = valueString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
						StringBuilder sb = new StringBuilder();
						bool noFlag = false;
						// The loop stops at the first part with no matching standard value. noFlag
						// then stays true, and the base converter writes the plain names.
						for(int j = 0; j < strValues.Length && !noFlag; j++)
						{
							for(int i = 0; i < _values.Count; i++)
							{
								string valueIString = _values[i].ToString();
								if(!string.IsNullOrEmpty(valueIString))
								{
								    if(strValues[j].Trim() == valueIString)
								    {
									    if(sb.Length == 0)
									    {
										    sb.Append(_localizedValues[i]);
									    }
									    else
									    {
										    sb.Append(@", " + _localizedValues[i]);
									    }
										noFlag = false;
									    break;
								    }

								}
								noFlag = true;
							}
						}

						if(sb.Length > 0 && !noFlag)
							return sb.ToString();

                    }
                }
            }
            else
            {
                // A string that is already localized can be converted back to its enum member
                // name.
                string stringValue = value as string;
                if (stringValue != null)
                {
                    if (destinationType == typeof(string))
                    {
                        GetStandardValues(context);
                        if (_localizedValues != null)
                        {
                            for (int i = 0; i < _localizedValues.Count; i++)
                            {
                                if (stringValue == ((string)_localizedValues[i]))
                                {
                                    object orgValue = _values[i];
                                    // Standard values are normally enum members, which are
                                    // formatted by name. A value that is already a string is
                                    // returned as is.
                                    return ((orgValue is string) ? orgValue : Enum.Format(_type, orgValue, @"G"));
                                }
                            }
                        }
                        // A string that matches no localized text is returned unchanged and is not
                        // passed to the base converter.
                        return (value);
                    }
                }
            }
            return (base.ConvertTo (context, culture, value, destinationType));
        }

        #endregion

        #region Private Fields

        private readonly Type _type;
        private StandardValuesCollection _localizedValues;
        private StandardValuesCollection _values;

        private readonly ResourceManager _resourceManager;
        private readonly CultureInfo _resourceCulture;

        #endregion
    }
}
