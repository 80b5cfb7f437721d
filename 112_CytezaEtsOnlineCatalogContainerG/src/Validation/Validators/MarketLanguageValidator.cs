/*
 * Validates one market entry. The market needs a name and at least one language, no language may
 * appear twice, and each code must match the two-letter form checked in the base class.
 */
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public class MarketLanguageValidator : ValidatorBase<MarketLanguage>
    {
        public override bool Validate(MarketLanguage toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // All four checks run. For the languages "de-DE", "de-DE" only the duplicate check
            // fails, and an empty list fails only the check that asks for any language.
            return ValidateAll(new[]
            {
                ValidateNotEmpty(toValidate.Market, validationState.ToString("The name of a market is not specified. The default name of the market has to be specified to enable setting the languages to that market."), validationResultReporter),
                ValidateAndReport(toValidate.Languages.Any(), validationState.ToString("No languages are specified to be added to market \"{0}\".", toValidate.Market), validationResultReporter),
                ValidateDuplicates(toValidate.Languages, validationState.ToString("Duplicated language ids are specified to be added to market \"{0}\".", toValidate.Market), validationResultReporter),
                ValidateAll(toValidate.Languages.Select(language => ValidateLanguageCode(language, validationState, validationResultReporter)).ToArray())
            });
        }
    }
}
