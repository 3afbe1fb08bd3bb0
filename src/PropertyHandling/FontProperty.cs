using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{
	/// <summary>
	/// Represents a font property value in the property grid.
	/// </summary>
	[Editor(typeof(FontPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class FontProperty : FontSettings
	{

		#region Constants

		/// <summary>
		/// The minimum allowed font size.
		/// </summary>
		public const int MinFontSize = 8;

		/// <summary>
		/// The maximum allowed font size.
		/// </summary>
		public const int MaxFontSize = 72;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new <see cref="FontProperty"/> instance.
		/// </summary>
		/// <param name="fontName">The name of the font.</param>
		/// <param name="size">The size of the font.</param>
		/// <param name="style">The style of the font.</param>
		public FontProperty(string fontName, float size, FontStyle style) : base(fontName, size, style)
		{
		}

		/// <summary>
		/// Creates a new <see cref="FontProperty"/> instance.
		/// </summary>
		/// <param name="fontName">The name of the font.</param>
		/// <param name="size">The size of the font.</param>
		public FontProperty(string fontName, float size) : base(fontName, size, FontStyle.Regular)
		{
		}

		/// <summary>
		/// Creates a new <see cref="FontProperty"/> instance.
		/// </summary>
		/// <param name="source">The font settings source.</param>
		public FontProperty(FontSettings source) : base(source.FontName, source.Size, source.Style)
		{
		}

		/// <summary>
		/// Creates a new <see cref="FontProperty"/> instance.
		/// </summary>
		/// <param name="font">The font to convert.</param>
		public FontProperty(Font font) : base(font.FontFamily.Name, (int)font.Size, font.Style)
		{
		}

		#endregion

		#region Public Static Fields

		/// <summary>
		/// Gets the list of available font sizes.
		/// </summary>
		/// <remarks>
		/// The Windows Forms font dialogue uses the same sizes.
		/// </remarks>
		public static readonly int[] FontSizes = new int[]
		{ 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
	
		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the string that represents this font property, for example, in the property grid when there is not other control to cover it.
		/// </summary>
		/// <returns>The string that represents this font property.</returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
            // The culture's list separator plus a space separates name, size and style, e.g.
            // "Arial, 10pt" where the separator is a comma.
            string listSeparator = String.Concat(CultureInfo.CurrentCulture.TextInfo.ListSeparator, @" ");

			builder.Append(FontName);

			builder.Append(listSeparator);
			// Size is formatted with the current culture, so a fractional size such as 10.5 shows
			// as "10,5" in cultures using a decimal comma.
			builder.Append(Size.ToString(CultureInfo.CurrentCulture));
			builder.Append(utilResources.FontPoint);

			// Get the font style
			string styleString = GetStyleString();

			// Display the font style (but only if its not a default regular style)
			if (styleString.Length > 0)
			{
				// This appends ", <style label>=" followed by the combined style names.
				builder.Append(listSeparator);
                builder.Append(utilResources.FontStyle);
                builder.Append(@"=");
				builder.Append(styleString);
			}

			return (builder.ToString());
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Gets the style as a string.
		/// </summary>
		/// <returns>The style as a string.</returns>
		private string GetStyleString()
		{
			// A regular style yields an empty string, which makes ToString omit the style part
			// entirely.
			if (Style == FontStyle.Regular)
			{
				return (String.Empty);
			}
			else
			{
				StringBuilder styleString = new StringBuilder();
				// Style names are joined without a trailing space, e.g. "Bold,Italic". This
				// differs from the outer separator used in ToString.
				string listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

				// The checks are independent, so several flags combine in the fixed order Bold,
				// Italic, Strikeout, Underline.
				if (Bold)
				{
					AppendStyle(styleString, listSeparator, utilResources.FontBold);
				}
                if (Italic)
				{
					AppendStyle(styleString, listSeparator, utilResources.FontItalic);
				}
				if (Strikeout)
				{
					AppendStyle(styleString, listSeparator, utilResources.FontStrikeout);
				}
				if (Underline)
				{
					AppendStyle(styleString, listSeparator, utilResources.FontUnderline);
				}
				return (styleString.ToString());
			}
		}

		private void AppendStyle(StringBuilder styleString, string listSeparator, string styleName)
		{
			// A separator goes in only before the second and later names, so the result never
			// starts with one.
			if (styleString.Length > 0)
			{
				styleString.Append(listSeparator);
			}
			styleString.Append(styleName);
		}
		#endregion
	}
}
