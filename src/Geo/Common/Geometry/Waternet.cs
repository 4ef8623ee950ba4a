/*
 * A named set of head lines and waternet lines with one PhreaticLine, null until set; both lists
 * are get-only.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class Waternet
    {
        public string Name { get; set; }

        /// <summary>
        /// Reads 9.81 when never assigned.
        /// </summary>
        public double UnitWeightWater { get; set; } = 9.81;

        public HeadLine PhreaticLine { get; set; }

        public List<HeadLine> HeadLineList { get; } = new List<HeadLine>();

        public List<WaternetLine> WaternetLineList { get; } = new List<WaternetLine>();
    }
}
