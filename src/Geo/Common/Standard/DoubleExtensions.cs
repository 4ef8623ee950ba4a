using System;

namespace Quarovan.Geo.Common.Standard
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Tells whether the value lies within the tolerance of zero.
        /// </summary>
        public static bool AlmostZero(this double value, double tolerance = 1e-9)
        {
            return Math.Abs(value) < tolerance;
        }
    }
}
