/*
 * XmlSerializer shape of validation results: an array of messages, each holding text and a None,
 * Warning or Error level, an enum separate from the one in the output file.
 */
using System.Xml.Serialization;

namespace Quarovan.MacroStability.Io.XmlValidationOutput
{
    public enum MessageType
    {
        None,
        Warning,
        Error
    }

    public class ValidationOutputType
    {
        public ValidationOutputTypeMessage[] Messages { get; set; }
    }

    public class ValidationOutputTypeMessage
    {
        public string Message { get; set; }

        public MessageType MessageType { get; set; }
    }
}
