/*
 * One calculated Spencer slip plane: its points, in a list that starts empty, and the safety
 * factor found for it.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Data
{
    public class SpencerCalculatedSlipPlane : ICalculatedSlipPlane
    {
        public List<Point2D> SlipPlane { get; } = new List<Point2D>();

        public double SafetyFactor { get; set; }
    }
}
