/*
 * A point string with a priority and a get-only list of YieldStressPoint values.
 */
using System.Collections.Generic;

namespace Quarovan.Geo.Common.Geometry
{
    public class YieldStressLine : GeometryPointString
    {
        public YieldStressLinePriority Priority { get; set; }

        public List<YieldStressPoint> StressPoints { get; } = new List<YieldStressPoint>();
    }
}
