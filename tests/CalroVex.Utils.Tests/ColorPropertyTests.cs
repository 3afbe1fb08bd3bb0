/*
 * Covers TAColorConverter's conversions both ways and TAColorEditor's drop-down choice. Colours
 * are written as comma-separated components and read back either from those components or from a
 * colour name. The editor test drives the drop-down through EditorService.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using CalroVex.Utils.PropertyHandling;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class ColorPropertyTests
    {
        [Fact]
        public void ConverterReadsLocalizedNamesAndWritesComponents()
        {
            var converter = new TAColorConverter();
            // The lowercase name "red" still resolves to Color.Red.
            Assert.Equal(Color.Red, ((TAColorProperty)converter.ConvertFromString("red")).Color);
            foreach (Color colour in new[] { Color.FromArgb(128, 10, 20, 30), Color.FromArgb(10, 20, 30) })
            {
                string written = converter.ConvertToString(null, CultureInfo.InvariantCulture, new TAColorProperty(colour));
                // An opaque colour is written as three components. Alpha 128 adds a leading
                // fourth, giving "128, 10, 20, 30".
                Assert.Equal(colour.A == 128 ? "128, 10, 20, 30" : "10, 20, 30", written);
                var read = (TAColorProperty)converter.ConvertFrom(null, CultureInfo.InvariantCulture, written);
                Assert.Equal(colour.ToArgb(), read.Color.ToArgb());
            }
            // A system colour written out and read back keeps its ARGB value.
            string system = converter.ConvertToString(new TAColorProperty(SystemColors.Control));
            Assert.Equal(SystemColors.Control.ToArgb(), ((TAColorProperty)converter.ConvertFromString(system)).Color.ToArgb());

            var text = new ResourceManager("CalroVex.Utils.utilResources", typeof(TAColorConverter).Assembly).GetString("InvalidColor");
            // An unknown name throws an ArgumentException whose message is the InvalidColor
            // resource formatted with the input.
            Assert.Equal(string.Format(text, "nocolour"), Assert.Throws<ArgumentException>(() => converter.ConvertFromString("nocolour")).Message);
        }

        [Fact]
        public void EditorReturnsTheColourPickedInItsList()
        {
            // The pick callback acts as the user: it selects Blue in the drop-down's list box and
            // raises the protected OnClick through reflection, which ends the choice.
            var service = new EditorService(control =>
            {
                var list = (ListBox)control.Controls[0];
                list.SelectedItem = Color.Blue;
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            });
            var picked = new TAColorEditor().EditValue(service, service, new TAColorProperty(Color.Red));
            Assert.Equal(Color.Blue, ((TAColorProperty)picked).Color);
        }
    }
}
