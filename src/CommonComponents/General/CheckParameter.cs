/*
 * Argument guards: a null object throws ArgumentNullException, and an int outside its bound throws
 * ArgumentOutOfRangeException, which carries the value but no parameter name.
 */
using System;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Argument checks that throw the standard argument exceptions.
    /// </summary>
    public static class CheckParameter
    {
        public static void ForNull(object value)
        {
            ForNull(value, null);
        }

        public static void ForNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// The bound is inclusive: ForMinimum(1, 1) passes and ForMinimum(0, 1) throws.
        /// </summary>
        public static void ForMinimum(int value, int minimum)
        {
            if (value < minimum)
            {
                throw new ArgumentOutOfRangeException(null, value, null);
            }
        }

        /// <summary>
        /// Both ends are inclusive: ForOutOfRange(5, 0, 5) passes and ForOutOfRange(6, 0, 5)
        /// throws.
        /// </summary>
        public static void ForOutOfRange(int value, int minimum, int maximum)
        {
            if (value < minimum || value > maximum)
            {
                throw new ArgumentOutOfRangeException(null, value, null);
            }
        }
    }
}
