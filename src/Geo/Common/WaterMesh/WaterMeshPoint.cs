/*
 * A mesh node: a position plus a total pore pressure value.
 */
namespace Quarovan.Geo.Common.WaterMesh
{
    public class WaterMeshPoint
    {
        public double X { get; set; }

        public double Z { get; set; }

        public double TotalPorePressure { get; set; }
    }
}
