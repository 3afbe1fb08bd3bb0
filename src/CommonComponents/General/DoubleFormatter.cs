using System;
using System.Globalization;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Formats double values for display in one of the DoubleFormat styles.
    /// </summary>
    public static class DoubleFormatter
    {
        /// <summary>
        /// The display styles: General gives the shortest text, Fixed a fixed number of decimals,
        /// Scientific a mantissa with that many decimals and an exponent.
        /// </summary>
        public enum DoubleFormat
        {
            General,
            Fixed,
            Scientific
        }

        /// <summary>
        /// True when the format is one of the DoubleFormat members.
        /// </summary>
        public static bool IsValidFormat(DoubleFormat format)
        {
            return Enum.IsDefined(typeof(DoubleFormat), format);
        }

        /// <summary>
        /// Formats the value with the given precision (decimals for Fixed and Scientific,
        /// significant digits for General, where 0 means as many as needed), padded on the left to
        /// at least width characters, in the current culture or else the invariant culture.
        /// Example: 2.5, Fixed, width 0, precision 2 gives "2.50".
        /// </summary>
        public static string Format(double value, DoubleFormat format, int width, int precision, bool useCurrentCulture)
        {
            string formatString = (format == DoubleFormat.Fixed ? "F" : format == DoubleFormat.Scientific ? "E" : "G")
                + precision.ToString(CultureInfo.InvariantCulture);
            CultureInfo culture = useCurrentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
            return value.ToString(formatString, culture).PadLeft(width);
        }
    }
}
