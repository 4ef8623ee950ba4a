/*
 * A water mesh of points and elements with its own phreatic line; the lists and the line start
 * empty, not null, but can be replaced.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.Geo.Common.WaterMesh
{
    public class WaterMeshModel
    {
        public double UnitWeightWater { get; set; } = 9.81;

        public List<WaterMeshPoint> MeshPoints { get; set; } = new List<WaterMeshPoint>();

        public List<WaterMeshElement> MeshElements { get; set; } = new List<WaterMeshElement>();

        public HeadLine MeshPhreaticLine { get; set; } = new HeadLine();
    }
}
