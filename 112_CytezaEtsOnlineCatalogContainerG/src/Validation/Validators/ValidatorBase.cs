/*
 * Provides the checks every validator shares. Each one turns a condition into a bool and, when the
 * condition fails, sends one error to the reporter. Results can then be combined while every
 * problem still gets reported. File checks treat relative paths and file URIs as local and leave
 * remote sources alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public abstract class ValidatorBase<T> : IValidator<T>
    {
        /// <summary>
        /// Accepts two lowercase letters, a hyphen and two uppercase letters: "de-DE" passes, while
        /// "de-de" and "deu-DE" fail. \z also rejects a trailing newline that $ would allow.
        /// </summary>
        private readonly Regex _languageRegex = new Regex(@"^[a-z]{2}-[A-Z]{2}\z", RegexOptions.Compiled);

        public abstract bool Validate(T toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter);

        protected bool ValidateDuplicates(IEnumerable<string> values, string message, IValidationResultReporter validationResultReporter)
        {
            // Reuses the list when given one, so a lazy sequence is enumerated only once. Strings
            // compare case-sensitively, and two null entries count as duplicates.
            var valuesList = values as IList<string> ?? values.ToList();
            return ValidateAndReport(valuesList.Count == valuesList.Distinct().Count(), message, validationResultReporter);
        }

        protected bool ValidateNotEmpty(string value, string message, IValidationResultReporter validationResultReporter)
        {
            return ValidateAndReport(!string.IsNullOrWhiteSpace(value), message, validationResultReporter);
        }

        protected bool ValidateAndReport(bool isValid, string message, IValidationResultReporter validationResultReporter)
        {
            if (!isValid)
            {
                validationResultReporter.Error(message);
            }

            return isValid;
        }

        protected bool Report(string message, IValidationResultReporter validationResultReporter)
        {
            // Always reports the message and returns false, for failures the caller has already
            // decided.
            return ValidateAndReport(false, message, validationResultReporter);
        }

        protected static bool ValidateAll(bool[] validations)
        {
            // The array is built before this runs, so every check has already reported its
            // message. An empty array yields true.
            return validations.All(isValid => isValid);
        }

        protected static bool ValidateAll<TValidate>(IValidator<TValidate> validator, IEnumerable<TValidate> toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // ToArray forces every item through the validator, so all items report their problems
            // rather than stopping at the first failure.
            return ValidateAll(toValidate.Select(obj => validator.Validate(obj, validationState, validationResultReporter)).ToArray());
        }

        protected bool ValidateLanguageCode(string language, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            return ValidateAndReport(language != null && _languageRegex.IsMatch(language),
                validationState.ToString("\"{0}\" is not a valid language code.", language), validationResultReporter);
        }

        protected bool ValidateFileExtension(string fileName, string extension, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Remote sources are not checked for their extension.
            if (!IsLocalFile(fileName))
            {
                return true;
            }

            return ValidateAndReport(FileInfoExtensions.HasExtension(fileName, extension),
                validationState.ToString("The file \"{0}\" must be of type \"{1}\".", fileName, extension), validationResultReporter);
        }

        protected static bool IsLocalFile(string file)
        {
            Uri uriResult;
            return Uri.TryCreate(file, UriKind.RelativeOrAbsolute, out uriResult)
                   && (!uriResult.IsAbsoluteUri || uriResult.Scheme == Uri.UriSchemeFile);
        }
    }
}
