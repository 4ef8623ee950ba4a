/*
 * Lists the dike soil scenarios a waternet can be created for.
 */
namespace Quarovan.WaternetCreator.Creator
{
    public enum DikeSoilScenario
    {
        StabilityInward,
        SurvivalLowViscosityFluidPlLines,
        Piping,
        Stability
    }
}
