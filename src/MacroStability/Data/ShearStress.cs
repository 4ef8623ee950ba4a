/*
 * One point of a ShearStressCurve: a Sigma value at a Distance.
 */
namespace Quarovan.MacroStability.Data
{
    public class ShearStress
    {
        public double Sigma { get; set; }

        public double Distance { get; set; }
    }
}
