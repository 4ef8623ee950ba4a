/*
 * A sliding curve that adds a Spencer slip plane as an ordered point list; the list starts empty
 * and the property can't be reassigned.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class SlidingPlane : SlidingCurve
    {
        public List<Point2D> SpencerSlipPlane { get; } = new List<Point2D>();
    }
}
