/*
 * Chooses between a slip plane below the surface line and a user-defined one.
 */
namespace Quarovan.MacroStability.Preprocessing
{
    public enum SlipPlanePosition
    {
        BelowSurfaceLine,
        UserDefined
    }
}
