using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class YieldStressPoint
    {
        public double X { get; set; }

        public double Z { get; set; }

        public bool AboveLine { get; set; }

        public bool BelowLine { get; set; }

        private readonly Dictionary<StressValueType, double> values = new Dictionary<StressValueType, double>();

        /// <summary>
        /// Sets the value kept for the given stress value type.
        /// </summary>
        public void SetValue(StressValueType stressValueType, double value)
        {
            values[stressValueType] = value;
        }

        /// <summary>
        /// Gets the value kept for the given stress value type.
        /// </summary>
        public double GetValue(StressValueType stressValueType)
        {
            return values[stressValueType];
        }
    }
}
