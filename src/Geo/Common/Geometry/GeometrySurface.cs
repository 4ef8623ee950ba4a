/*
 * A surface made of one OuterLoop, null until set, and a get-only list of InnerLoops.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class GeometrySurface
    {
        public GeometryLoop OuterLoop { get; set; }

        public List<GeometryLoop> InnerLoops { get; } = new List<GeometryLoop>();
    }
}
