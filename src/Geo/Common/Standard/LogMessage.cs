/*
 * A message and its type; an unset MessageType reads as Error.
 */
namespace Quarovan.Geo.Common.Standard
{
    public class LogMessage
    {
        public string Message { get; set; }

        public LogMessageType MessageType { get; set; }
    }
}
