/*
 * Gathers what defines one construction stage: soil profile, loads, reinforcements, water
 * settings, stresses and the consolidation matrix. The list and object properties without setters
 * are created with the stage, so callers fill them and never find them null, while SoilProfile and
 * Earthquake start null.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;
using Quarovan.Geo.Common.Standard;
using Quarovan.Geo.Common.WaterMesh;
using Quarovan.SoilStress.Data;

namespace Quarovan.MacroStability.Data
{
    public class ConstructionStage
    {
        public SoilProfile2D SoilProfile { get; set; }

        public Earthquake Earthquake { get; set; }

        public List<LineLoad> LineLoads { get; } = new List<LineLoad>();

        public List<UniformLoad> UniformLoads { get; } = new List<UniformLoad>();

        public List<TreeOnSlope> TreeOnSlopes { get; } = new List<TreeOnSlope>();

        public List<ForbiddenLine> ForbiddenLines { get; } = new List<ForbiddenLine>();

        public List<Geotextile> Geotextiles { get; } = new List<Geotextile>();

        public List<Nail> Nails { get; } = new List<Nail>();

        /// <summary>
        /// Starts as an empty field but has a setter, so unlike the get-only members it can be
        /// replaced or set to null.
        /// </summary>
        public YieldStressField YieldStressField { get; set; } = new YieldStressField();

        public List<PreConsolidationStress> PreconsolidationStresses { get; } = new List<PreConsolidationStress>();

        public WaterDefinitionOptions WaterDefinition { get; set; }

        public GeotechnicsData GeotechnicsData { get; } = new GeotechnicsData();

        public WaterMeshModel WaterMeshModel { get; set; }

        public List<MultiplicationFactorOnCPhiForUplift> MultiplicationFactorsCPhiForUpliftList { get; } = new List<MultiplicationFactorOnCPhiForUplift>();

        public List<FixedSoilStress> SoilStresses { get; } = new List<FixedSoilStress>();

        public ConsolidationMatrix ConsolidationMatrix { get; } = new ConsolidationMatrix();

        /// <summary>
        /// The geometry of the soil profile.
        /// </summary>
        public GeometryData GeometryData
        {
            // Yields null instead of throwing when SoilProfile is unset.
            get { return SoilProfile?.Geometry; }
        }
    }
}
