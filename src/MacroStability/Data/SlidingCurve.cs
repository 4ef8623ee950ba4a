/*
 * Base for result curves: a safety factor and a Slices list created empty that can be filled but
 * never replaced.
 */
using System.Collections.Generic;

namespace Quarovan.MacroStability.Data
{
    public abstract class SlidingCurve
    {
        public double SafetyFactor { get; set; }

        public List<Slice> Slices { get; } = new List<Slice>();
    }
}
