/*
 * Holds the full stability calculation input. That covers the model option, soils, search
 * algorithm and its option sets, the slip circle, Uplift-Van and Spencer search definitions, slip
 * plane constraints, grid and slice settings, refinement counts and the construction stages.
 * Collections start empty and can't be reassigned, while option objects and search definitions
 * start null until a caller sets them. AutoSearchArea is fixed when the model is built.
 * GetTangentLine picks the tangent line definition from ModelOption, so its answer changes
 * whenever ModelOption does.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Geometry;
using Quarovan.SearchAlgorithms;

namespace Quarovan.MacroStability.Data
{
    public class StabilityModel
    {
        /// <summary>
        /// This constructor is the only place AutoSearchArea can be set, because the property has
        /// no setter.
        /// </summary>
        public StabilityModel(bool autoSearchArea)
        {
            AutoSearchArea = autoSearchArea;
        }

        public bool AutoSearchArea { get; }

        public ModelOptions ModelOption { get; set; }

        public IList<Soil> Soils { get; } = new List<Soil>();

        public SearchAlgorithm SearchAlgorithm { get; set; }

        /// <summary>
        /// Works together with SearchAlgorithm. A combined search type that is followed by
        /// Levenberg-Marquardt is read as the base algorithm with this flag true.
        /// </summary>
        public bool FinalizeWithLevenbergMarquardt { get; set; }

        public bool MoveGrid { get; set; }

        public bool MoveTangentLines { get; set; }

        public bool IsImportedWithUsePopInSoilParameter { get; set; }

        public GeneticAlgorithmOptions GeneticAlgorithmOptions { get; set; }

        public BeeswarmOptions BeeswarmOptions { get; set; }

        public LevenbergMarquardtOptions LevenbergMarquardtOptions { get; set; }

        public SlipCircle SlipCircle { get; set; }

        public SlipPlaneUpliftVan SlipPlaneUpliftVan { get; set; }

        public IList<SpencerSlipPlane> SpencerSlipPlanes { get; } = new List<SpencerSlipPlane>();

        public SlipPlaneConstraints SlipPlaneConstraints { get; set; }

        public GridOrientation GridOrientation { get; set; }

        public double MaximumSliceWidth { get; set; }

        public double MaxAllowedAngleBetweenSlices { get; set; }

        public double RequiredForcePointsInSlices { get; set; }

        public int TraversalGridPoints { get; set; }

        public int TraversalRefinements { get; set; }

        public int MaxGridMoves { get; set; }

        public int NumberOfRefinementsGrid { get; set; }

        public int NumberOfRefinementsTangentLines { get; set; }

        public IList<ConstructionStage> ConstructionStages { get; } = new List<ConstructionStage>();

        /// <summary>
        /// Gets the tangent line of the slip plane definition that the model option uses: the slip
        /// circle's for Bishop and BishopUplift, the Uplift-Van plane's for UpliftVan, else null.
        /// </summary>
        public SlipCircleTangentLine GetTangentLine()
        {
            switch (ModelOption)
            {
                case ModelOptions.Bishop:
                case ModelOptions.BishopUplift:
                    // Bishop and BishopUplift share the slip circle's tangent lines. A null
                    // SlipCircle or SlipPlaneUpliftVan gives null here rather than throwing.
                    return SlipCircle?.SlipCircleTangentLine;
                case ModelOptions.UpliftVan:
                    return SlipPlaneUpliftVan?.SlipCircleTangentLine;
                default:
                    return null;
            }
        }
    }
}
