namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// A range of int values from Min to Max; Undefined is the range that was never set.
    /// </summary>
    public sealed class IntRange
    {
        public static readonly IntRange Undefined = new IntRange();

        private IntRange()
        {
        }

        public IntRange(int min, int max)
        {
            Min = min;
            Max = max;
            Valid = min <= max;
        }

        /// <summary>
        /// False for Undefined and for a range whose Min is above its Max.
        /// </summary>
        public bool Valid { get; private set; }

        public int Min { get; private set; }

        public int Max { get; private set; }
    }

    /// <summary>
    /// A range of double values from Min to Max; Undefined is the range that was never set.
    /// </summary>
    public sealed class DoubleRange
    {
        public static readonly DoubleRange Undefined = new DoubleRange();

        private DoubleRange()
        {
        }

        public DoubleRange(double min, double max)
        {
            Min = min;
            Max = max;
            Valid = min <= max;
        }

        /// <summary>
        /// False for Undefined and for a range whose Min is above its Max or that holds NaN.
        /// </summary>
        public bool Valid { get; private set; }

        public double Min { get; private set; }

        public double Max { get; private set; }
    }
}
