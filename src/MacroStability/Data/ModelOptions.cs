/*
 * The stability models that can be chosen, with Bishop as the default value 0.
 */
namespace Quarovan.MacroStability.Data
{
    public enum ModelOptions
    {
        Bishop,
        BishopUplift,
        Fellenius,
        Spencer,
        SpencerVanDerMeij,
        UpliftVan,
        UpliftVanAtSlipLineEnds
    }
}
