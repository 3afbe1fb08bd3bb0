using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using CalroVex.CommonComponents.General;


namespace CalroVex.Utils.PropertyHandling
{
	/// <summary>
	/// Extends <see cref="BooleanConverter"/> by providing support for localized string values, using a
	/// <see cref="System.Resources.ResourceManager">ResourceManager</see>.
	/// </summary>
	public class LocalizedBooleanConverter : BooleanConverter
	{
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="LocalizedBooleanConverter"/>, specifying the resource manager and
		/// resource culture information for the strings that represent values, and a false value.
		/// </summary>
		/// <param name="resourceManager">The resource manager to use to get localized strings.</param>
		/// <param name="resourceCulture">The resource culture to use to get localized strings.</param>
		/// <param name="trueStringName">The name of the string that represents True</param>
		/// <param name="falseStringName">The name of the string that represents False</param>
		/// <exception cref="ArgumentNullException">The resourceManager is null.</exception>
		protected LocalizedBooleanConverter(ResourceManager resourceManager, CultureInfo resourceCulture, string trueStringName, string falseStringName)
		{
			// Both string names are checked before any lookup, so a null or empty name fails here
			// and not as a placeholder text.
			CheckParameter.ForNull(resourceManager, null);
			if(string.IsNullOrEmpty(trueStringName))
			{
				throw new ArgumentNullException("trueStringName", utilResources.LocalizedBooleanConverter_LocalizedBooleanConverter_The_string_name_must_be_specified_);
			}
			if(string.IsNullOrEmpty(falseStringName))
			{
				throw new ArgumentNullException("falseStringName", utilResources.LocalizedBooleanConverter_LocalizedBooleanConverter_The_string_name_must_be_specified_);
			}

			// Both display strings are resolved once, with the culture given now. Later culture
			// changes do not affect this converter.
			_trueString = GetString(trueStringName, resourceManager, resourceCulture);
			_falseString = GetString(falseStringName, resourceManager, resourceCulture);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Converts the given value to the type of this converter.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="culture">The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture.</param>
		/// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
		/// <returns>
		/// An <see cref="T:System.Object" /> that represents the converted value.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				string s = (string)value;
				// Matching ignores case and uses the current culture, not the culture argument.
				if(string.Compare(s, _trueString, true, CultureInfo.CurrentCulture)==0)
				{
					return(true);
				}
				if(string.Compare(s, _falseString, true, CultureInfo.CurrentCulture)==0)
				{
					return(false);
				}
				// Any other string is rejected here, not handed to BooleanConverter. Plain "True"
				// or "False" therefore parse only when they match a resource text.
				throw new ArgumentException(utilResources.LocalizedBooleanConverter_ConvertFrom_The_arguments_were_not_valid_, @"value");
			}
			else
			{
				// Non-string inputs, including null, go to the base converter.
				return (base.ConvertFrom(context, culture, value));
			}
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
			if (value is bool)
			{
				if(destinationType == typeof(string))
				{
					// Only bool-to-string conversion is localized. Other destination types use the
					// base behaviour.
					return((bool)value ? _trueString : _falseString);
				}
			}
			return (base.ConvertTo(context, culture, value, destinationType));
		}

		#endregion

		#region Private Methods

		private string GetString(string name, ResourceManager resourceManager, CultureInfo resourceCulture)
		{
			// If resourceCulture is null, ResourceManager uses the current UI culture.
			string result = resourceManager.GetString(name, resourceCulture);
			if (string.IsNullOrEmpty(result))
			{
				// The following intentionally write the string regardless of whether a listener or logger is present.
				Trace.WriteLine("String missing - " + name + " in " + resourceManager.BaseName);
				// A missing or empty resource becomes "nullStr(name)", so the display strings are
				// never empty. For example, a missing YesNo_True shows as "nullStr(YesNo_True)".
				result = @"nullStr(" + name + @")";
			}
			return (result);
		}

		#endregion

		#region Fields

		private readonly string _trueString;
		private readonly string _falseString;

		#endregion
	}
}
