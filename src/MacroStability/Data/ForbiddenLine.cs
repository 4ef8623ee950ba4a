/*
 * A line segment between two Point2D ends, both null until set.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class ForbiddenLine
    {
        public Point2D BeginPoint { get; set; }

        public Point2D EndPoint { get; set; }
    }
}
