/*
 * Shows the values of an enum as a checkable list so a flags value can be edited bit by bit. The
 * constructor fills the list with one entry per enum name, labelled from the resource manager when
 * one is given, then checks the entries contained in the starting value. The Value property
 * combines the checked entries back into a value of the same enum type.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;

namespace CalroVex.Utils.PropertyHandling
{
    public partial class FlagsEditorControl : UserControl
    {
        private readonly Enum _enumValue;
        private readonly ResourceManager _resourceManager;
        private readonly CultureInfo _resourceCulture;

        public FlagsEditorControl(Enum enumValue, ResourceManager resourceManager, CultureInfo resourceCulture)
        {
            // Must run before FillListBox and SelectValue because it creates checkedListBox1, and
            // filling must come before selecting since SelectValue only walks existing items.
            InitializeComponent();
            _enumValue = enumValue;
            _resourceManager = resourceManager;
            _resourceCulture = resourceCulture;
            FillListBox();
            SelectValue();
        }

        public Enum Value {
            get {
#pragma warning disable IDE0007 // Type may be different for other platforms
                var newValue = 0;
#pragma warning restore IDE0007 // Type may be different for other platforms
                // ORs the integer of every checked entry, so checked entries 1 and 4 give 5; with
                // nothing checked the result is the enum's zero value.
                for (var i = 0; i < checkedListBox1.Items.Count; i++) {
                    if (checkedListBox1.GetItemChecked(i)) {
                        var current = checkedListBox1.Items[i] as EnumListBoxEntry;
                        newValue |= current.Value;
                    }
                }
                var value = Enum.ToObject(_enumValue.GetType(), newValue);
                return (Enum) value;
            }
        }

        private class EnumListBoxEntry {
            private readonly int _value;
            private readonly string _name;
            public EnumListBoxEntry(int value, string name) {
                _value = value;
                _name = name;
            }

            public int Value {
                get { return _value; }
            }

            public override string ToString() {
                return _name;
            }
        }

        private void FillListBox() {
            var enumType = _enumValue.GetType();
            foreach (var name in Enum.GetNames(enumType)) {
                object value = Enum.Parse(enumType, name);
                var intEnum = (int) Convert.ChangeType(value, typeof (int));        // convert has a certain cost here, but we don't care performance wise here
                Add(intEnum, name);
            }
        }

        private void Add(int value, string name) {
            string s;
            if (_resourceManager != null) {
                // Labels are looked up under the enum type's name, an underscore and the member
                // name; an empty or missing string is traced and shown as a nullStr marker holding
                // the key.
                string resourceKey = _enumValue.GetType().Name + "_" + name;
                s = _resourceManager.GetString(resourceKey, _resourceCulture);
                if (string.IsNullOrEmpty(s)) {
                    Trace.WriteLine("String missing - " + name + " in " + _resourceManager.BaseName);
                    s = "nullStr(" + resourceKey + ")";
                }
            }
            else {
                s = name;
            }
            checkedListBox1.Items.Add(new EnumListBoxEntry(value, s));
        }

        private void SelectValue() {
            var intEnumValue = (int) Convert.ChangeType(_enumValue, typeof (int));      // convert has a certain cost here, but we don't care performance wise here
            for (var i = 0; i < checkedListBox1.Items.Count; i++) {
                var current = checkedListBox1.Items[i] as EnumListBoxEntry;
                // An entry is checked when all of its bits are set in the value: for 5, entries 1
                // and 4 are checked but a combined member 3 is not, since 5 & 3 is 1, and a
                // zero-valued member always passes.
                if ((current.Value & intEnumValue) == current.Value) {
                    checkedListBox1.SetItemChecked(i, true);
                }
            }
        }
    }
}
