/*
 * A named load acting at the point (XCentre, ZCentre) with a force, a direction angle and a
 * distribution angle.
 */
namespace Quarovan.MacroStability.Data
{
    public class LineLoad
    {
        public string Name { get; set; }

        public double XCentre { get; set; }

        public double ZCentre { get; set; }

        public double Force { get; set; }

        public double DirectionAngle { get; set; }

        public double DistributionAngle { get; set; }
    }
}
