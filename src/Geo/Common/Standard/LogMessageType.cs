/*
 * Log levels; Error is first, so it is the default value.
 */
namespace Quarovan.Geo.Common.Standard
{
    public enum LogMessageType
    {
        Error,
        Warning,
        Message,
        Fatal,
        Unknown
    }
}
