/*
 * Validates the text part shared by comments and descriptions. The text must not be blank, and the
 * language must be a code like "en-US". Both checks always run, so each problem is reported.
 */
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public class TextBaseValidator<T> : ValidatorBase<TextBase<T>>
    {
        public override bool Validate(TextBase<T> toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            return ValidateAll(new[]
            {
                ValidateAndReport(!string.IsNullOrWhiteSpace(toValidate.Text),
                    validationState.ToString("The text of a comment or description is empty."), validationResultReporter),
                ValidateLanguageCode(toValidate.Language, validationState, validationResultReporter)
            });
        }
    }
}
