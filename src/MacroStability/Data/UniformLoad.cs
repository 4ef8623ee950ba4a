/*
 * A named pressure between XStart and XEnd with a distribution angle. It can also act as the
 * consolidator in a stage's consolidation values.
 */
namespace Quarovan.MacroStability.Data
{
    public class UniformLoad
    {
        public string Name { get; set; }

        public double XStart { get; set; }

        public double XEnd { get; set; }

        public double Pressure { get; set; }

        public double DistributionAngle { get; set; }
    }
}
