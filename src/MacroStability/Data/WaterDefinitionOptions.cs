/*
 * Lists how a construction stage's water is defined: by a waternet, by piezometric levels or by
 * canals.
 */
namespace Quarovan.MacroStability.Data
{
    public enum WaterDefinitionOptions
    {
        UseWaternet,
        UsePiezometricLevels,
        UseCanals
    }
}
