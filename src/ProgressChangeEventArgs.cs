/*
 * Carries a read-only progress range and current value as event data, set once by the public
 * constructor.
 */
using System;

namespace CalroVex.Utils
{
    public class ProgressChangeEventArgs : EventArgs
    {
        readonly int _minimum;
        readonly int _maximum;
        readonly int _value;

        /// <summary>
        /// Nothing checks that value lies between minimum and maximum; values are stored as given.
        /// </summary>
        public ProgressChangeEventArgs(int minimum, int maximum, int value)
        {
            _minimum = minimum;
            _maximum = maximum;
            _value = value;
        }

        /// <summary>
        /// Leaves all three values at zero.
        /// </summary>
        protected ProgressChangeEventArgs() { }

        public int Minimum
        {
            get { return _minimum; }
        }

        public int Maximum
        {
            get { return _maximum; }
        }

        public int Value
        {
            get { return _value; }
        }
    }
}
