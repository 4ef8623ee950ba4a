/*
 * Maps validation severities in both directions between the domain ValidationResultType and the
 * XML output MessageType, each through a fixed lookup table built on every call.
 */
using System.Collections.Generic;
using Quarovan.Geo.Common.Standard;
using Quarovan.MacroStability.Io.XmlValidationOutput;

namespace Quarovan.MacroStability.XmlConversion
{
    public static class ConversionValidationHelper
    {
        public static MessageType ConvertToValidationOutputType(ValidationResultType validationResultType)
        {
            // Both None and Undefined become MessageType.None, so this mapping is not one-to-one.
            var conversionDictionary = new Dictionary<ValidationResultType, MessageType>
            {
                { ValidationResultType.None, MessageType.None },
                { ValidationResultType.Undefined, MessageType.None },
                { ValidationResultType.Warning, MessageType.Warning },
                { ValidationResultType.Critical, MessageType.Error },
            };

            // A value missing from the table makes the indexer throw KeyNotFoundException.
            return conversionDictionary[validationResultType];
        }

        public static ValidationResultType ConvertToDomainType(MessageType messageType)
        {
            var conversionDictionary = new Dictionary<MessageType, ValidationResultType>
            {
                { MessageType.None, ValidationResultType.Undefined },
                { MessageType.Warning, ValidationResultType.Warning },
                { MessageType.Error, ValidationResultType.Critical },
            };
            // MessageType.None returns Undefined, so a None result converted out and back comes
            // back as Undefined.
            return conversionDictionary[messageType];
        }
    }
}
