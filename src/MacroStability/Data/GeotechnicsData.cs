/*
 * Holds one Waternet in CurrentWaternet, which is null until assigned.
 */
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class GeotechnicsData
    {
        public Waternet CurrentWaternet { get; set; }
    }
}
