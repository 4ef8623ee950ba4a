/*
 * Pairs a stress value type with a POP value, as read from a fixed soil stress.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.SoilStress.Data
{
    public class StressValue
    {
        public StressValueType StressValueType { get; set; }

        public double POP { get; set; }
    }
}
