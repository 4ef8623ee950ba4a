/*
 * Read-only view of a validation message and its severity.
 */
namespace Quarovan.Geo.Common.Standard
{
    public interface IValidationResult
    {
        string Text { get; }

        ValidationResultType MessageType { get; }
    }
}
