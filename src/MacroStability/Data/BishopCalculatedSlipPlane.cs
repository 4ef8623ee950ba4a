/*
 * One Bishop slip circle as a Point2D centre, a radius and a safety factor, grouped under
 * ICalculatedSlipPlane.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class BishopCalculatedSlipPlane : ICalculatedSlipPlane
    {
        public Point2D Center { get; set; }

        public double Radius { get; set; }

        public double SafetyFactor { get; set; }
    }
}
