/*
 * Validates one technical info entry by checking its language code and then its common info fields
 * through the injected info validator; both checks always run.
 */
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public class TechnicalInfoValidator : ValidatorBase<TechnicalInfo>
    {
        private readonly IValidator<InfoBase<TechnicalInfo>> _infoBaseValidator;

        public TechnicalInfoValidator(IValidator<InfoBase<TechnicalInfo>> infoBaseValidator)
        {
            _infoBaseValidator = infoBaseValidator;
        }

        public override bool Validate(TechnicalInfo toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // The entry is dereferenced for its language first, so unlike extra info it must not
            // be null.
            return ValidateAll(new[]
            {
                ValidateLanguageCode(toValidate.Language, validationState, validationResultReporter),
                _infoBaseValidator.Validate(toValidate, validationState, validationResultReporter)
            });
        }
    }
}
