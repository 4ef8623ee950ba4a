/*
 * Stress value kinds; unlike the XML-side StressValueType it also has Constant.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public enum StressValueType
    {
        None,
        YieldStress,
        MinimumShearStrength,
        TotalStress,
        PreIterationTotalStress,
        Constant
    }
}
