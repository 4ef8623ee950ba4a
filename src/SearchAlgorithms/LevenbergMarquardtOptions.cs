/*
 * Settings for the Levenberg-Marquardt search: drift grant, shift, and counts of iterations,
 * parameters and variables.
 */
namespace Quarovan.SearchAlgorithms
{
    public class LevenbergMarquardtOptions
    {
        public double DriftGrant { get; set; }

        public double Shift { get; set; }

        public int IterationCount { get; set; }

        public int ParameterCount { get; set; }

        public int VariableCount { get; set; }
    }
}
