/*
 * Checks the text that FontProperty gives for a name, size and styles in the current culture.
 */
using System.Drawing;
using System.Globalization;
using CalroVex.Utils.PropertyHandling;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class FontPropertyTests
    {
        [Fact]
        public void TextNamesFontSizeAndStyles()
        {
            string sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var font = new FontProperty("Arial", 10.5f, FontStyle.Bold | FontStyle.Italic);
            // The expected text is name, list separator and space, size followed by "Point", then
            // "Style=" with the styles joined by the separator alone.
            Assert.Equal("Arial" + sep + " " + 10.5f.ToString(CultureInfo.CurrentCulture) + "Point" + sep + " Style=Bold" + sep + "Italic", font.ToString());
        }
    }
}
