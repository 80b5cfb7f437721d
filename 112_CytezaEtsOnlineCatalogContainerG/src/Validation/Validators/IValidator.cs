/*
 * Checks one value, reports problems under the given state and returns whether it passed.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public interface IValidator<in T>
    {
        bool Validate(T toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter);
    }
}
