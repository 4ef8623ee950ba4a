/*
 * Priority options; same members and order as the XML-side enum.
 */
namespace Quarovan.Geo.Common.Geometry
{
    public enum YieldStressLinePriority
    {
        TopAboveYieldStress,
        LinesShouldNotIntersect,
        MinimumShearStrengthAboveYieldStress
    }
}
