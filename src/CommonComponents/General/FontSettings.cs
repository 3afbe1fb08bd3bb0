using System.Drawing;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// The name, size in points and style of a font, kept apart from any Font object.
    /// </summary>
    public class FontSettings
    {
        public FontSettings(string fontName, float size, FontStyle style)
        {
            FontName = fontName;
            Size = size;
            Style = style;
        }

        public string FontName { get; private set; }

        public float Size { get; private set; }

        public FontStyle Style { get; private set; }

        public bool Bold
        {
            get { return (Style & FontStyle.Bold) != 0; }
        }

        public bool Italic
        {
            get { return (Style & FontStyle.Italic) != 0; }
        }

        public bool Strikeout
        {
            get { return (Style & FontStyle.Strikeout) != 0; }
        }

        public bool Underline
        {
            get { return (Style & FontStyle.Underline) != 0; }
        }

        /// <summary>
        /// Creates the font that these settings describe; the caller disposes it.
        /// </summary>
        public Font GetFont()
        {
            return new Font(FontName, Size, Style, GraphicsUnit.Point);
        }
    }
}
