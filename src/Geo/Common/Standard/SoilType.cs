/*
 * Soil classes ordered like XML SoilClassificationType; the last three names differ.
 */
namespace Quarovan.Geo.Common.Standard
{
    public enum SoilType
    {
        Clay,
        Peat,
        Silt,
        FillSand,
        Fill,
        UserDefined,
        HeadSpecifiedZone,
        ExcavatedToeBerm
    }
}
