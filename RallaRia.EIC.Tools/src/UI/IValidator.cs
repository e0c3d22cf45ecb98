/*
 * Validation contract with a Validate action plus read-only IsValid and ErrorMessage results.
 */
namespace RallaRia.EIC.Tools.UI
{
    public interface IValidator
    {
        string ErrorMessage { get; }
        bool IsValid { get; }
        void Validate();
    }
}
