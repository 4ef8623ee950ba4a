/*
 * A loop as an ordered get-only list of GeometryCurve references.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class GeometryLoop
    {
        public List<GeometryCurve> CurveList { get; } = new List<GeometryCurve>();
    }
}
