/*
 * Limits a slip plane by a minimum length and depth, and by a minimum and maximum X for its left
 * side and for its right side.
 */
namespace Quarovan.MacroStability.Data
{
    public class SlipPlaneConstraints
    {
        public double SlipPlaneMinLength { get; set; }

        public double SlipPlaneMinDepth { get; set; }

        public double XLeftMin { get; set; }

        public double XLeftMax { get; set; }

        public double XRightMin { get; set; }

        public double XRightMax { get; set; }
    }
}
