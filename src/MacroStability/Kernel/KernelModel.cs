/*
 * Bundles what a calculation needs. Callers assign the stability model, while the version info and
 * preprocessing model exist from construction and can't be replaced.
 */
using Quarovan.MacroStability.Data;
using Quarovan.MacroStability.Preprocessing;

namespace Quarovan.MacroStability.Kernel
{
    public class KernelModel
    {
        public StabilityModel StabilityModel { get; set; }

        public VersionInfo ModelVersionInfo { get; } = new VersionInfo();

        public PreprocessingModel PreprocessingModel { get; } = new PreprocessingModel();
    }
}
