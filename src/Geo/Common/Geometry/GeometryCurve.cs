/*
 * A curve given by HeadPoint and EndPoint, held as Point2D references rather than numeric keys.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class GeometryCurve
    {
        public Point2D HeadPoint { get; set; }

        public Point2D EndPoint { get; set; }
    }
}
