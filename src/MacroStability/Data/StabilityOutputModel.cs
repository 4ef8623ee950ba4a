/*
 * Collects a calculation's outcome: success, safety factor, a Z value, the model option, the
 * minimum sliding curve, log messages, calculated slip planes of any kind and the preprocessing
 * output. The lists and the preprocessing output start as non-null instances.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Standard;

namespace Quarovan.MacroStability.Data
{
    public class StabilityOutputModel
    {
        public bool Succeeded { get; set; }

        public double SafetyFactor { get; set; }

        public double ZValue { get; set; }

        public ModelOptions ModelOption { get; set; }

        public SlidingCurve MinimumSlidingCurve { get; set; }

        public List<LogMessage> LogMessages { get; } = new List<LogMessage>();

        public List<ICalculatedSlipPlane> CalculatedSlipPlanes { get; } = new List<ICalculatedSlipPlane>();

        public StabilityPreprocessingOutput PreProcessingOutput { get; set; } = new StabilityPreprocessingOutput();
    }
}
