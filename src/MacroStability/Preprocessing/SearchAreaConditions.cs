/*
 * Settings for the slip search area: flags for automatic search area, tangent lines, forbidden
 * zones, genetic and Levenberg-Marquardt options, and the OnlyAbovePleistoceen flag. It also holds
 * a maximum spacing between boundaries and the slip plane position.
 */
namespace Quarovan.MacroStability.Preprocessing
{
    public class SearchAreaConditions
    {
        public bool AutoSearchArea { get; set; }

        public bool AutoTangentLines { get; set; }

        public bool OnlyAbovePleistoceen { get; set; }

        public bool AutomaticForbiddenZones { get; set; }

        public bool AutoGeneticAlgorithmOptions { get; set; }

        public bool AutoLevenbergMarquardtOptions { get; set; }

        public double MaxSpacingBetweenBoundaries { get; set; }

        public SlipPlanePosition SlipPlanePosition { get; set; }
    }
}
