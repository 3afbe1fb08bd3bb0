using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{
	/// <summary>
	/// Provides a font editor for font property values.
	/// </summary>
	public class FontPropertyEditor : UITypeEditor
	{
        

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// A modal style makes the grid show an ellipsis button that opens the font dialog.
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			bool ok = false;
			Font original = null;
			Font edited = null;

			// Outside a designer host that offers IWindowsFormsEditorService, no dialog is shown
			// and the value is returned unchanged.
			if (provider != null && provider.GetService(typeof(IWindowsFormsEditorService)) != null)
			{
				using (FontDialog fontDialog = new FontDialog())
				{
					fontDialog.ShowApply = false;
					fontDialog.ShowColor = false;
					fontDialog.AllowVerticalFonts = false;

					// These bounds are the same 8 to 72 range as FontProperty.MinFontSize and
					// MaxFontSize.
					fontDialog.MinSize = FontProperty.MinFontSize;
					fontDialog.MaxSize = FontProperty.MaxFontSize;
					fontDialog.FontMustExist = true;

					FontProperty fontProperty = value as FontProperty;

					if (fontProperty != null)
					{
						// GetFont creates a Font that this method owns. It is disposed at the end
						// unless it turns out to be the edited font.
						original = fontProperty.GetFont();

						if (original != null)
						{
							fontDialog.Font = original;
						}
					}

					// It is possible for ShowDialog to return even when focus is lost
					// but the font dialog still being active. Ensure focus is retained.
					IntPtr oldFocus = UnsafeNativeMethods.GetFocus();
					try
					{
						// When the dialog is cancelled, ok stays false and the original value is
						// returned.
						if (fontDialog.ShowDialog() == DialogResult.OK)
						{
							edited = fontDialog.Font;
							ok = true;
						}
					}
					finally
					{
						if (oldFocus != IntPtr.Zero)
						{
							UnsafeNativeMethods.SetFocus(new HandleRef(null, oldFocus));
						}
					}
				}
			}

			if (ok)
			{
				if (edited != null)
				{
					// The FontProperty(Font) constructor casts the size to int, so a chosen size
					// of 10.5 is stored as 10.
					value = new FontProperty(edited);

					// The FontProperty keeps only the name, size and style, so the dialog's font is
					// released here, and only once if it is the original.
					if (edited == original)
					{
						original = null;
					}
					edited.Dispose();
				}
			}

			// This disposes the original font when the dialog was cancelled, or when the edited
			// font is a different object.
			if (original != null)
			{
				original.Dispose();
			}

			return (value);
		}

	}
}
