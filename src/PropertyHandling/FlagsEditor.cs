using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Windows.Forms.Design;

namespace CalroVex.Utils.PropertyHandling
{
	/// <summary>
	/// Provides an editor for editing flags values.
	/// </summary>
	public abstract class FlagsEditor : UITypeEditor
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="FlagsEditor"/> class.
		/// </summary>
		protected FlagsEditor()
		{
		}

		/// <summary>
		/// Gets the resource manager to use to get localized strings for numeric display values.
		/// </summary>
		/// <param name="value">The value being edited.</param>
		/// <returns>The resource manager to use to get localized strings.</returns>
		protected abstract ResourceManager GetResourceManager(object value);

		/// <summary>
		/// Gets the resource culture to use to get localized strings for numeric display values.
		/// </summary>
		/// <param name="value">The value being edited.</param>
		/// <returns>The resource culture to use to get localized strings.</returns>
		protected abstract CultureInfo GetResourceCulture(object value);

		/// <summary>
		/// A drop-down style makes the grid call EditValue with a drop-down host instead of a modal
		/// dialog.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// Without a context, a provider or an editor service, the base editor runs and the
			// value comes back unchanged.
			if (context != null && provider != null)
			{
				IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (editorService != null)
				{
					// The value must be an Enum or null; any other type throws
					// InvalidCastException. The resource manager and culture come from the
					// subclass for each value.
					using (FlagsEditorControl flagsEditorControl = new FlagsEditorControl((System.Enum)value, GetResourceManager(value), GetResourceCulture(value)))
					{
						editorService.DropDownControl(flagsEditorControl);
						// DropDownControl blocks until the drop-down closes, so Value is read
						// after editing and before the control is disposed.
						return flagsEditorControl.Value;
					}
				}
			}

			return base.EditValue (context, provider, value);
		}

	}
}
