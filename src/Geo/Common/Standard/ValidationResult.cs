/*
 * Settable implementation of IValidationResult; MessageType defaults to None.
 */
namespace Quarovan.Geo.Common.Standard
{
    public class ValidationResult : IValidationResult
    {
        public string Text { get; set; }

        public ValidationResultType MessageType { get; set; }
    }
}
