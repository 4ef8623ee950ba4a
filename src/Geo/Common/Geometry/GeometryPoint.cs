/*
 * A plain X/Z point, used by CharacteristicPoint for its coordinates.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class GeometryPoint
    {
        public double X { get; set; }

        public double Z { get; set; }
    }
}
