/*
 * Validates one product and everything it owns: the identifier, the picture type and the market
 * assignments. Comments, descriptions and technical infos must each have one entry per language.
 * Those entries and the extra info are then checked through the injected validators. Every message
 * is tied to the product by a state that carries its identifier, and all checks run, so a
 * product's problems are reported together.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public class ProductValidator : ValidatorBase<Product>
    {
        private readonly IValidator<Comment> _commentValidator;
        private readonly IValidator<TextBase<Description>> _textBaseValidator;
        private readonly IValidator<TechnicalInfo> _technicalInfoValidator;
        private readonly IValidator<InfoBase<ExtraInfo>> _infoBaseValidator;

        public ProductValidator(IValidator<Comment> commentValidator, IValidator<TextBase<Description>> textBaseValidator, IValidator<TechnicalInfo> technicalInfoValidator, IValidator<InfoBase<ExtraInfo>> infoBaseValidator)
        {
            _commentValidator = commentValidator;
            _textBaseValidator = textBaseValidator;
            _technicalInfoValidator = technicalInfoValidator;
            _infoBaseValidator = infoBaseValidator;
        }

        public override bool Validate(Product toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // The product must not be null, since its identifier is read here to label the
            // messages of every check below.
            var newState = validationState.Add("Product (Id = '{0}')", toValidate.Identifier);
            // Comments, descriptions, technical infos and market assignments are enumerated
            // without null checks. A blank assignment such as " " fails, while an empty list of
            // assignments passes. Extra info is handed on as it is, even when null.
            return ValidateAll(new[]
            {
                ValidateNotEmpty(toValidate.Identifier, newState.ToString("The identifier of a product is empty."), validationResultReporter),
                ValidatePictureExtension(toValidate, newState.Add("Picture"), validationResultReporter),
                ValidateAndReport(!toValidate.MarketAssignments.Any(string.IsNullOrWhiteSpace), newState.ToString("One or more market assignments are not set correctly."), validationResultReporter),
                ValidateLanguages(toValidate, newState, validationResultReporter),
                ValidateAll(_commentValidator, toValidate.Comments, newState.Add("Comments"), validationResultReporter),
                ValidateAll(_textBaseValidator, toValidate.Descriptions, newState.Add("Descriptions"), validationResultReporter),
                ValidateAll(_technicalInfoValidator, toValidate.TechnicalInfos, newState.Add("Technical infos"), validationResultReporter),
                _infoBaseValidator.Validate(toValidate.ExtraInfo, newState.Add("Extra info"), validationResultReporter)
            });
        }

        private bool ValidatePictureExtension(Product toValidate, ValidationState newState, IValidationResultReporter validationResultReporter)
        {
            // A product without a picture passes. A local picture must have the extension in
            // FileExtensions.Jpg, and a remote one is not checked.
            return toValidate.Picture == null || ValidateFileExtension(toValidate.Picture, FileExtensions.Jpg, newState, validationResultReporter);
        }

        private bool ValidateLanguages(Product toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Languages need only be unique within one kind, so a comment and a description may
            // use the same code.
            return ValidateAll(new[]
            {
                ValidateLanguagesAreDifferent(toValidate.Comments.Select(comment => comment.Language).ToList(), "comments", validationState.Add("Comments"), validationResultReporter),
                ValidateLanguagesAreDifferent(toValidate.TechnicalInfos.Select(technicalInfo => technicalInfo.Language).ToList(), "technical infos", validationState.Add("Technical infos"), validationResultReporter),
                ValidateLanguagesAreDifferent(toValidate.Descriptions.Select(description => description.Language).ToList(), "descriptions", validationState.Add("Descriptions"), validationResultReporter)
            });
        }

        private bool ValidateLanguagesAreDifferent(IList<string> languages, string objectType, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Two entries without a language count as duplicates here, and each also fails the
            // language code check of its own validator.
            return ValidateDuplicates(languages, validationState.ToString("One or more {0} have the same language.", objectType), validationResultReporter);
        }
    }
}
