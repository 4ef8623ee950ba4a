/*
 * Pairs a stage's surface line with its waternet inputs per location. The location list starts
 * empty and can't be reassigned.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;

namespace Quarovan.MacroStability.Preprocessing
{
    public class PreprocessingConstructionStage
    {
        public SurfaceLine2 SurfaceLine { get; set; }

        public List<MacroStabilityWaternetModelInput> Locations { get; } = new List<MacroStabilityWaternetModelInput>();
    }
}
