/*
 * Severity levels; None is first and therefore the default.
 */
namespace Quarovan.Geo.Common.Standard
{
    public enum ValidationResultType
    {
        None,
        Undefined,
        Warning,
        Critical
    }
}
