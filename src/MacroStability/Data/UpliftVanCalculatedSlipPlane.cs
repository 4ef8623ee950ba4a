/*
 * One calculated Uplift-Van slip plane, given by a left and a right centre, a tangent height and
 * the safety factor found for it.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class UpliftVanCalculatedSlipPlane : ICalculatedSlipPlane
    {
        public Point2D LeftCenter { get; set; }

        public Point2D RightCenter { get; set; }

        public double TangentHeight { get; set; }

        public double SafetyFactor { get; set; }
    }
}
