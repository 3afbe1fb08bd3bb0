using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Editor class for TAColors
    /// </summary>
    public class TAColorEditor : UITypeEditor
    {
		/// <summary>
		/// Available colors presented to the configuration.
		/// </summary>
		/// <remarks>
		/// The colors are sorted by alpha, hue, saturation and brightness before they are shown in the list box.
		/// </remarks>
		private static readonly Color[] AvailableColors =
		{
			Color.LightPink, Color.Magenta, Color.Purple, Color.Violet, Color.Indigo,
			Color.Blue, Color.DarkBlue, Color.Lavender, Color.RoyalBlue, Color.LightSteelBlue,
			Color.SteelBlue, Color.LightCyan, Color.Cyan, Color.DarkCyan, Color.Teal, Color.Lime,
			Color.Green, Color.DarkGreen, Color.YellowGreen, Color.Yellow, Color.Olive,
			Color.Beige, Color.DarkKhaki, Color.Gold, Color.DarkGoldenrod, Color.Orange,
			Color.DarkOrange, Color.Bisque, Color.Chocolate, Color.DarkSalmon, Color.Red,
			Color.DarkRed, Color.Brown, Color.RosyBrown, Color.White, Color.Silver, Color.DarkGray, 
			Color.Gray, Color.DimGray, Color.Black
		};
		
        /// <summary>
        /// Shows a drop-down arrow in the grid that opens the list built in EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Uses the <see cref="IWindowsFormsEditorService"/> service to display a 
        /// drop-down list of colors in the Properties window.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="provider">service provider</param>
        /// <param name="value">current value</param>
        /// <returns>the selected value, or the current value if none was selected</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a provider or an editor service, the value is returned unchanged.
            if ((provider != null))
            {                
                IWindowsFormsEditorService svc =
                    (IWindowsFormsEditorService)provider.GetService(typeof (IWindowsFormsEditorService));

                if (svc == null)
                {
                    return value;
                }

                using (ColorEditControl editControl = new ColorEditControl(this))
                {
                    TAColorProperty prop;
                    // Values that are not TAColorProperty, including null, start from a new
                    // TAColorProperty.
                    if (value is TAColorProperty color)
                    {
                        prop = color;
                    }
                    else
                    {
                        prop = new TAColorProperty();
                    }
                    editControl.Start(svc, prop);

                    // Blocks until the list calls CloseDropDown.
                    svc.DropDownControl(editControl);

                    // Update value if a change happens.
                    if (editControl.Value.Color != Color.Empty)
                    {
                        // Value holds the starting color unless the user picked another one. An
                        // empty result is never written back; the passed value stays instead.
                        value = editControl.Value;
                    }

                    // Clears the service before the control is disposed.
                    editControl.End();
                }
            }
            return value;
        }
        
        /// <summary>
        /// Gets if the configuration editor provides a drawing routine to paint a 
        /// representation of the value.
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>true - we do support</returns>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Called to paint a representation of the value using the specified graphics object
        /// within the provided rectangle.
        /// </summary>
        /// <param name="e">Information about the drawing object.</param>
        /// <remarks>
        /// The graphics clipping region are set to the bounds rectangle so the drawing code does not 
        /// need to clip the drawing.
        /// </remarks>
        public override void PaintValue(PaintValueEventArgs e)
        {
            // Non-null values must be TAColorProperty, or the cast throws.
            if (e.Value != null)
            {
                TAColorProperty p = (TAColorProperty)e.Value;
                PaintValue(p.Color, e.Graphics, e.Bounds);
            }
        }
		
		/// <summary>
		/// Paints a representation of the given color object within the given rectangle using 
		/// the specified graphics object.
		/// </summary>
		/// <param name="color">color</param>
		/// <param name="canvas">graphics object to paint into</param>
		/// <param name="rectangle">rectangle where the bound is</param>
        protected void PaintValue(Color color, Graphics canvas, Rectangle rectangle)
        {
            using (SolidBrush b = new SolidBrush(color))
            {
                canvas.FillRectangle(b, rectangle);
            }
        }
		
        /// <summary>
        /// ColorEditor edit control that lives within the drop down area of the property grid
        /// </summary>
        private class ColorEditControl : Control
        {
            private readonly TAColorEditor _editor;
            private IWindowsFormsEditorService _editorService;
            private ColorEditorListBox _listBox;
            private bool _heightSet;
            private object[] _colorConstants;
            private TAColorProperty _value;

            /// <summary>
            /// InitializeComponent creates _listBox, so it must run before AdjustListBoxItemHeight.
            /// </summary>
            public ColorEditControl(TAColorEditor editor)
            {
                _editor = editor;
                InitializeComponent();
                AdjustListBoxItemHeight();
            }

            /// <summary>
            /// Gets the value selected
            /// </summary>
            public TAColorProperty Value
            {
                get
                {
                    return _value;
                }
            }

            /// <summary>
            /// Constant color values
            /// </summary>
            private object[] ColorValues
            {
                get
                {
                    // Cached per control. InitializeComponent sorts this array in place, swapping
                    // whenever the earlier color compares lower, so the list ends in descending
                    // order: higher hue first among opaque colors.
                    return _colorConstants ?? (_colorConstants = GetConstants());
                }
            }

            /// <summary>
            /// Starts using the given editor service
            /// </summary>
            /// <param name="editorServiceToStart">editorServiceToStart</param>
            /// <param name="value">current value</param>
            public void Start(IWindowsFormsEditorService editorServiceToStart, TAColorProperty value)
            {
                _editorService = editorServiceToStart;
                // _value starts as the current color, so closing without a pick returns it
                // unchanged. The height set next is 15 rows plus 2 pixels, e.g. 197 for a 13-pixel
                // font.
                _value = value;

                // Update the control size so the drop down fits with the color constants
                Size = new Size(Size.Width, (_listBox.Font.Height * 15) + 2);

                // Select the constant color if equal to the current one
                object[] colors = ColorValues;
                foreach (object v in colors)
                {
                    // Color.Equals also compares name and known-color state, so a custom color
                    // with the same ARGB as a listed one selects nothing.
                    if (v.Equals(value.Color))
                    {
                        _listBox.SelectedItem = value.Color;
                        break;
                    }
                }
            }

            /// <summary>
            /// Ends the edit operation
            /// </summary>
            public void End()
            {
                _editorService = null;
            }

            /// <summary>
            /// UI-controls
            /// </summary>
            private void InitializeComponent()
            {
                // Listbox with colors
                _listBox = new ColorEditorListBox
                {
                    DrawMode = DrawMode.OwnerDrawFixed,
                    BorderStyle = BorderStyle.FixedSingle,
                    IntegralHeight = false,
                    Sorted = false
                };
                _listBox.Click += OnListClick;
                _listBox.DrawItem += OnListDrawItem;
                _listBox.KeyDown += OnListKeyDown;

                _listBox.Dock = DockStyle.Fill;

                // Sorta the colors
                IComparer colorComparer = new StandardColorComparer();
                for (int x = 0; x < ColorValues.Length - 1; x++)
                {
                    for (int y = x + 1; y < ColorValues.Length; y++)
                    {
                        if (colorComparer.Compare(ColorValues[x], ColorValues[y]) < 0)
                        {
                            Color tmp = (Color)ColorValues[x];
                            ColorValues[x] = ColorValues[y];
                            ColorValues[y] = tmp;
                        }
                    }
                }

                foreach (object color in ColorValues)
                {
                    _listBox.Items.Add(color);
                }
                Controls.Add(_listBox);
            }

            /// <summary>
            /// Gets the constants
            /// </summary>
            private static object[] GetConstants()
            {
                // Returns a fresh copy, so sorting never reorders the static AvailableColors
                // array.
                ArrayList arrayList = new ArrayList();

                foreach (Color availableColor in AvailableColors)
                {
                    arrayList.Add(availableColor);
                }
                
                return arrayList.ToArray();
            }

            /// <summary>
            /// Handle list click
            /// </summary>
            private void OnListClick(object sender, EventArgs e)
            {
                ListBox list = (ListBox)sender;

                if (list.SelectedItem != null)
                {
                    // A click with no selection keeps the previous value but still closes the
                    // list.
                    _value = new TAColorProperty((Color)list.SelectedItem);
                }
                _editorService.CloseDropDown();
            }
            
            /// <summary>
            /// List box to draw contents
            /// </summary>
            private void OnListDrawItem(object sender, DrawItemEventArgs die)
            {
                ListBox lb = (ListBox)sender;
                object v = lb.Items[die.Index];

                // Calculate item height
                Font itemFont = Font;
                // The first draw replaces the constructor's item height (font height + 2) with the
                // list font height. The flag keeps it from being reset on later draws.
                if (!_heightSet)
                {
                    lb.ItemHeight = lb.Font.Height;
                    _heightSet = true;
                }

                Graphics g = die.Graphics;
                die.DrawBackground();

                // Paint color at the left
                _editor.PaintValue(new TAColorProperty((Color)v), g, new Rectangle(die.Bounds.X + 2, die.Bounds.Y + 2, 22, die.Bounds.Height - 4));
                // DrawRectangle covers one pixel more than its size, so width 21 and height minus
                // 5 outline the 22-pixel swatch exactly.
                g.DrawRectangle(SystemPens.WindowText, new Rectangle(die.Bounds.X + 2, die.Bounds.Y + 2, 21, die.Bounds.Height - 4 - 1));

                // Draw text beside it
                Brush textBrush = new SolidBrush(die.ForeColor);
                Color color = (Color)v;
                // Text starts 26 pixels in: 2 for the margin, 22 for the swatch, 2 for the gap. It
                // is drawn with the control's Font, not the list's.
                g.DrawString(TAColorConverter.GetColorString(color.Name), itemFont, textBrush, die.Bounds.X + 26, die.Bounds.Y);
                textBrush.Dispose();
            }

            /// <summary>
            /// Handle clicks to the list
            /// </summary>
            private void OnListKeyDown(object sender, KeyEventArgs ke)
            {
                // Enter selects just like a click. ColorEditorListBox is what lets Enter reach
                // KeyDown.
                if (ke.KeyCode == Keys.Return)
                {
                    OnListClick(sender, EventArgs.Empty);
                }
            }

            private void AdjustListBoxItemHeight()
            {
                // set the list item height according to the font's height
                _listBox.ItemHeight = Font.Height + 2;
            }
        }

        /// <summary>
        /// List control for the editor
        /// </summary>
        private class ColorEditorListBox : ListBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                // Treating Return as an input key keeps it from being handled as a dialog key, so
                // OnListKeyDown receives it.
                if (keyData == Keys.Return)
                {
                    return true;
                }
                return base.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// Color comparer for displaying colors
        /// </summary>
        private class StandardColorComparer : IComparer
        {
            /// <summary>
            /// Compares by alpha, hue, saturation and brightness
            /// </summary>
            public int Compare(Object x, Object y)
            {
                // The result stays 0 only when alpha, hue, saturation and brightness all match.
                // Grays have hue 0 and saturation 0, so among them only brightness decides.
                int result = 0;

                Color colorX = (Color)x;
                Color colorY = (Color)y;
                
                // Compare alpha
                if (colorX.A < colorY.A)
                {
                    result = -1;
                }
                else if (colorX.A > colorY.A)
                {
                    result = 1;
                }
                // Compare hue
                else if (colorX.GetHue() < colorY.GetHue())
                {
                    result = -1;
                }
                else if (colorX.GetHue() > colorY.GetHue())
                {
                    result = 1;
                }
                // Compare saturation
                else if (colorX.GetSaturation() < colorY.GetSaturation())
                {
                    result = -1;
                }
                else if (colorX.GetSaturation() > colorY.GetSaturation())
                {
                    result = 1;
                }
                // Compare brightness
                else if (colorX.GetBrightness() < colorY.GetBrightness())
                {
                    result = -1;
                }
                else if (colorX.GetBrightness() > colorY.GetBrightness())
                {
                    result = 1;
                }
                
                return result;
            }
        }
    }
}
