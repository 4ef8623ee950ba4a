/*
 * Wraps one tangent line height, as listed in SlipCircleTangentLine.BoundaryHeights.
 */
namespace Quarovan.MacroStability.Data
{
    public class TangentLine
    {
        public double Height { get; set; }
    }
}
