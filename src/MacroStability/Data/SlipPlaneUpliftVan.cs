/*
 * Describes an Uplift-Van search area as a left grid, a right grid and shared tangent lines; all
 * three start as instances rather than null.
 */
namespace Quarovan.MacroStability.Data
{
    public class SlipPlaneUpliftVan
    {
        public SlipCircleGrid SlipPlaneLeftGrid { get; set; } = new SlipCircleGrid();

        public SlipCircleGrid SlipPlaneRightGrid { get; set; } = new SlipCircleGrid();

        public SlipCircleTangentLine SlipCircleTangentLine { get; set; } = new SlipCircleTangentLine();
    }
}
