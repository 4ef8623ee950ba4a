/*
 * A geotextile segment between two points with its reduction-zone length and effective tensile
 * strength.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class Geotextile
    {
        public Point2D BeginPoint { get; set; }

        public Point2D EndPoint { get; set; }

        public double LengthOfReductionZone { get; set; }

        public double EffectiveTensileStrength { get; set; }
    }
}
