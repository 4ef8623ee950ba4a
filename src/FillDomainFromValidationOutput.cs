/*
 * Turns the messages of a validation output into domain validation results, copying each message's
 * text and converting its type through ConversionValidationHelper.
 */
using Quarovan.Geo.Common.Standard;
using Quarovan.MacroStability.Io.XmlValidationOutput;

namespace Quarovan.MacroStability.XmlConversion
{
    public static class FillDomainFromValidationOutput
    {
        public static IValidationResult[] CreateValidationResults(ValidationOutputType validationOutput)
        {
            // The result array has one entry per message, kept at the same index and in the same
            // order.
            var validationResults = new IValidationResult[validationOutput.Messages.Length];
            
            for (var i = 0; i < validationOutput.Messages.Length; i++)
            {
                validationResults[i] = new ValidationResult
                {
                    Text = validationOutput.Messages[i].Message,
                    MessageType = ConversionValidationHelper.ConvertToDomainType(validationOutput.Messages[i].MessageType),
                };
            }

            return validationResults;
        }
    }
}
