using System;
using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// DoubleValueRangeAttribute is an attribute used to identify a property
    /// that alows a double value from a certain min to max, it also
    /// tells the users how to format the data
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DoubleValueRangeAttribute : Attribute
    {
        /// <summary>
        ///  /// Construction.
        /// </summary>
        /// <param name="min">Min value allowed.</param>
        /// <param name="max">Max value allowed.</param>
        public DoubleValueRangeAttribute(double min, double max)
        {
            // Min and Max are stored exactly as given. Named arguments such as Format and
            // Precision are applied after this constructor, when the attribute is instantiated
            // through reflection.
            Min = min;
            Max = max;
        }

        /// <summary>
        /// This value in the min value.
        /// </summary>
        public double Min { get; private set; }

        /// <summary>
        /// This value is the max value.
        /// </summary>
        public double Max { get; private set; }

        /// <summary>
        /// Gets or sets the format to display the value as a string.
        /// </summary>
        public DoubleFormatter.DoubleFormat Format
        {
            get
            {
                // When Format is never set, this returns the enum's default (zero) value without
                // passing it through IsValidFormat.
                return _format;
            }
            set
            {
                // The check runs before the field is written, so a rejected format leaves the
                // previous value in place. In attribute usage the exception surfaces when the
                // attribute is read by reflection, not at compile time.
                if (!DoubleFormatter.IsValidFormat(value))
                {
                    throw new ArgumentOutOfRangeException(@"value", value, utilResources.DoubleValueRangeAttribute_Format_Invalid_double_format_);
                }

                _format = value;
            }
        }

        /// <summary>
        /// Gets or sets the precision to display the value as a string.
        /// </summary>
        public int Precision
        {
            get
            {
                return _precision;
            }
            set
            {
                // Zero is accepted. Only negative precisions throw, and the stored value is then
                // unchanged.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(@"value", value, utilResources.DoubleValueRangeAttribute_Precision_);
                }
                _precision = value;
            }
        }

        /// <summary>
        /// The strin g format.
        /// </summary>
        private DoubleFormatter.DoubleFormat _format;

        /// <summary>
        /// The precision.
        /// </summary>
        private int _precision;
    }
}
