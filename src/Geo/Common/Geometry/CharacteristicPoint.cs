/*
 * Tags a GeometryPoint with its CharacteristicPointType; X and Z read straight through to that
 * point, so GeometryPoint must be set before either is read.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public class CharacteristicPoint
    {
        public GeometryPoint GeometryPoint { get; set; }

        public CharacteristicPointType CharacteristicPointType { get; set; }

        public double X
        {
            get { return GeometryPoint.X; }
        }

        public double Z
        {
            get { return GeometryPoint.Z; }
        }
    }
}
