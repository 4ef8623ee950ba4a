/*
 * Groups a slip circle's fixed point and the flag that enables it with a centre grid and tangent
 * lines. The grid and tangent lines start as instances, while FixedPoint starts null.
 */
namespace Quarovan.MacroStability.Data
{
    public class SlipCircle
    {
        public bool UseFixedPoint { get; set; }

        public SlipCircleFixedPoint FixedPoint { get; set; }

        public SlipCircleGrid SlipCircleGrid { get; set; } = new SlipCircleGrid();

        public SlipCircleTangentLine SlipCircleTangentLine { get; set; } = new SlipCircleTangentLine();
    }
}
