/*
 * Drives FlagsEditor's checked list through EditorService and checks that the result is the OR of
 * the ticked flags.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using CalroVex.Utils.PropertyHandling;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class FlagsEditorTests
    {
        [Flags]
        public enum Options { None = 0, A = 1, B = 2, C = 4 }

        class OptionsEditor : FlagsEditor
        {
            /// <summary>
            /// Returning null for the resource manager and culture leaves the items without
            /// localization, so they show plain enum names such as "B".
            /// </summary>
            protected override ResourceManager GetResourceManager(object value) { return null; }
            protected override CultureInfo GetResourceCulture(object value) { return null; }
        }

        [Fact]
        public void EditValueReturnsTheOrOfTheTickedItems()
        {
            var service = new EditorService(control =>
            {
                var list = (CheckedListBox)control.Controls[0];
                // The item at index 2 starts ticked because the incoming value is B.
                Assert.True(list.GetItemChecked(2));
                for (int i = 0; i < list.Items.Count; i++)
                {
                    // Every item except B is ticked, and None adds no bits, so the expected result
                    // is A | C.
                    list.SetItemChecked(i, list.Items[i].ToString() != "B");
                }
            });
            Assert.Equal(Options.A | Options.C, new OptionsEditor().EditValue(service, service, Options.B));
        }
    }
}
