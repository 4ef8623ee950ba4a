/*
 * An element of three WaterMeshPoint node references, each null until set.
 */
namespace Quarovan.Geo.Common.WaterMesh
{
    public class WaterMeshElement
    {
        public WaterMeshPoint Node1 { get; set; }

        public WaterMeshPoint Node2 { get; set; }

        public WaterMeshPoint Node3 { get; set; }
    }
}
