/*
 * Validates one comment. Once either of its optional start and end dates is given, both must be
 * present in yyyy-MM-dd form. Its text and language are checked by the injected text validator.
 * Both checks always run, so every problem is reported.
 */
using System;
using System.Globalization;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public class CommentValidator : ValidatorBase<Comment>
    {
        private readonly IValidator<TextBase<Comment>> _textBaseValidator;

        public CommentValidator(IValidator<TextBase<Comment>> textBaseValidator)
        {
            _textBaseValidator = textBaseValidator;
        }

        public override bool Validate(Comment toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            return ValidateAll(new[]
            {
                ValidateDates(toValidate, validationState, validationResultReporter),
                _textBaseValidator.Validate(toValidate, validationState, validationResultReporter)
            });
        }

        private bool ValidateDates(Comment toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // The dates are skipped only when both are null; giving just one date makes the other
            // one reported as not specified.
            if (toValidate.StartDate == null && toValidate.EndDate == null)
            {
                return true;
            }

            // The end date is checked first, yet both checks always run, each under its own
            // section name.
            return ValidateAll(new[]
            {
                ValidateCanParse(toValidate.EndDate, validationState.Add("End date"), validationResultReporter),
                ValidateCanParse(toValidate.StartDate, validationState.Add("Start date"), validationResultReporter)
            });
        }

        private bool ValidateCanParse(string date, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            if (string.IsNullOrWhiteSpace(date))
            {
                // A whitespace-only value counts as not specified, so two blank dates give two
                // errors rather than being skipped.
                return Report(validationState.ToString("The date is not specified."), validationResultReporter);
            }

            DateTime result;
            // The exact invariant-culture pattern with no styles rejects a time part, other
            // separators and surrounding spaces.
            return ValidateAndReport(
                DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result),
                validationState.ToString("\"{0}\" is not a valid date. The format must be yyyy-MM-dd.", date),
                validationResultReporter);
        }
    }
}
