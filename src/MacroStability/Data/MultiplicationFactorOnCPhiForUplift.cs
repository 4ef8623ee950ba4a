/*
 * Pairs an uplift factor with a multiplication factor on c and phi.
 */
namespace Quarovan.MacroStability.Data
{
    public class MultiplicationFactorOnCPhiForUplift
    {
        public double UpliftFactor { get; set; }

        public double MultiplicationFactor { get; set; }
    }
}
