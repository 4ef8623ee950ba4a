using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class GeometryPointString
    {
        public string Name { get; set; }

        public List<GeometryPoint> Points { get; } = new List<GeometryPoint>();

        public List<Point2D> CalcPoints { get; } = new List<Point2D>();

        /// <summary>
        /// The number of calculation points.
        /// </summary>
        public int Count
        {
            get { return CalcPoints.Count; }
        }

        /// <summary>
        /// Rebuilds the calculation points from the geometry points.
        /// </summary>
        public void SyncCalcPoints()
        {
            CalcPoints.Clear();
            foreach (var point in Points)
            {
                CalcPoints.Add(new Point2D { X = point.X, Z = point.Z });
            }
        }
    }
}
