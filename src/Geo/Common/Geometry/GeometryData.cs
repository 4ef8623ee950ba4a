/*
 * Collects a geometry's points, curves, loops and surfaces in get-only lists, plus Left, Right and
 * Bottom bounds that are stored, not derived. The Min and Max properties scan Points on every read
 * and throw InvalidOperationException when Points is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quarovan.Geo.Common.Geometry
{
    public class GeometryData
    {
        public List<Point2D> Points { get; } = new List<Point2D>();

        public List<GeometryCurve> Curves { get; } = new List<GeometryCurve>();

        public List<GeometryLoop> Loops { get; } = new List<GeometryLoop>();

        public List<GeometrySurface> Surfaces { get; } = new List<GeometrySurface>();

        public double Left { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public double MinGeometryPointsX
        {
            get { return Points.Min(p => p.X); }
        }

        public double MaxGeometryPointsX
        {
            get { return Points.Max(p => p.X); }
        }

        public double MinGeometryPointsZ
        {
            get { return Points.Min(p => p.Z); }
        }
    }
}
