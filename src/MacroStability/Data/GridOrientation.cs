/*
 * Two grid orientations, with Vertical as the default value 0.
 */
namespace Quarovan.MacroStability.Data
{
    public enum GridOrientation
    {
        Vertical,
        Horizontal
    }
}
