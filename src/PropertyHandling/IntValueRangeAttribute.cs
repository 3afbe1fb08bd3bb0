/*
 * Property attribute holding a minimum and a maximum integer, exposed read-only through Min and
 * Max; the constructor stores both without checking that min is not above max.
 */
using System;

namespace CalroVex.Utils.PropertyHandling {

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IntValueRangeAttribute : Attribute {
        private int min;
        private int max;

        public IntValueRangeAttribute(int min, int max) {
            this.min = min;
            this.max = max;
        }

        public int Min {
            get {
                return min;
            }
        }

        public int Max {
            get {
                return max;
            }
        }
    }
}
