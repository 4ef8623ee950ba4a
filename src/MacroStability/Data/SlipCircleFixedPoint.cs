/*
 * Holds the X and Z coordinates of a slip circle's fixed point.
 */
namespace Quarovan.MacroStability.Data
{
    public class SlipCircleFixedPoint
    {
        public double XFixed { get; set; }

        public double ZFixed { get; set; }
    }
}
