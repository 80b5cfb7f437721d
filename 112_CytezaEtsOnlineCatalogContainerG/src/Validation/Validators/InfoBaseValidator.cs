/*
 * Validates an optional info entry. A missing entry passes. Otherwise the description and version
 * must not be blank, and a local location must carry the extension that the entry itself names.
 * All three checks run, so each problem is reported.
 */
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public class InfoBaseValidator<T> : ValidatorBase<InfoBase<T>>
    {
        public override bool Validate(InfoBase<T> toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            if (toValidate == null)
            {
                // A null entry is valid, which lets a product come without extra info.
                return true;
            }

            return ValidateAll(new[]
            {
                ValidateNotEmpty(toValidate.Description, validationState.ToString("The description is empty."), validationResultReporter),
                ValidateNotEmpty(toValidate.Version, validationState.ToString("The version is empty."), validationResultReporter),
                ValidateExtension(toValidate.Location, toValidate.Extension, validationState.Add("Location"), validationResultReporter)
            });
        }

        private bool ValidateExtension(string file, string extension, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            return ValidateFileExtension(file, extension, validationState, validationResultReporter);
        }
    }
}
