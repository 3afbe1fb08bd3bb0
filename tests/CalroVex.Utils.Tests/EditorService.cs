using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalroVex.Utils.Tests
{
    /// <summary>
    /// The property grid's part for a drop-down editor: DropDownControl hands the control to
    /// Pick, which plays the user, and returns.
    /// </summary>
    class EditorService : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        private readonly Action<Control> _pick;

        public EditorService(Action<Control> pick)
        {
            _pick = pick;
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
        }

        public void DropDownControl(Control control) { _pick(control); }
        public void CloseDropDown() { }
        public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
        public IContainer Container { get { return null; } }
        public object Instance { get { return null; } }
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
    }
}
