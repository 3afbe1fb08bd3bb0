using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// A colour value shown in the property grid through TAColorConverter and edited with the
    /// TAColorEditor drop-down list. Immutable: a new colour is a new instance.
    /// </summary>
    [TypeConverter(typeof(TAColorConverter))]
    [Editor(typeof(TAColorEditor), typeof(UITypeEditor))]
    public class TAColorProperty
    {
        /// <summary>
        /// Creates an empty colour (Color.Empty).
        /// </summary>
        public TAColorProperty()
            : this(Color.Empty)
        {
        }

        public TAColorProperty(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }
}
