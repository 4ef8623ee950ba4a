/*
 * A plain X/Z point, the type GeometryData and GeometryCurve store.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class Point2D
    {
        public double X { get; set; }

        public double Z { get; set; }
    }
}
