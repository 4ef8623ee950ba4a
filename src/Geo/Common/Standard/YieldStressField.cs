/*
 * Groups yield stress lines under one interpolation type; an XML-side class in another namespace
 * shares this name.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.Geo.Common.Standard
{
    public class YieldStressField
    {
        public StressValueType InterpolationType { get; set; }

        public List<YieldStressLine> YieldStressLines { get; } = new List<YieldStressLine>();
    }
}
