/*
 * Pairs a GeometryData, created empty, with a get-only list of SoilLayer2D layers.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class SoilProfile2D
    {
        public GeometryData Geometry { get; set; } = new GeometryData();

        public IList<SoilLayer2D> Surfaces { get; } = new List<SoilLayer2D>();
    }
}
