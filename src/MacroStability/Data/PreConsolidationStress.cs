/*
 * A preconsolidation stress value given at one point (X, Z).
 */
using Quarovan.SoilStress.Data;

namespace Quarovan.MacroStability.Data
{
    public class PreConsolidationStress
    {
        public double X { get; set; }

        public double Z { get; set; }

        public double StressValue { get; set; }
    }
}
