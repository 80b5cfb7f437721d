/*
 * Validates a bulk-upload description and writes it as a zip. Every referenced product file,
 * picture, extra-info and technical-info document is copied into a folder for its type, and its
 * reference in the description is rewritten to that folder path. The rewritten description is
 * written last, as its own entry. Errors don't stop the run early: exceptions become reporter
 * entries, per file where possible, and one ValidationException carrying the reporter is thrown if
 * validation or packing left any error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public class ContainerPacker : IContainerPacker
    {
        private readonly ISerializer _serializer;
        private readonly IContainerPathResolver _containerPathResolver;
        private readonly IValidator<BulkUploadJson> _bulkUploadJsonValidator;
        private readonly IFileReader _fileReader;
        private readonly IProgress _progress;
        private Dictionary<string, string> _sourcesByContainerPath;

        public ContainerPacker(ISerializer serializer, IContainerPathResolver containerPathResolver, IValidator<BulkUploadJson> bulkUploadJsonValidator, IFileReader fileReader, IProgress progress)
        {
            _serializer = serializer;
            _containerPathResolver = containerPathResolver;
            _bulkUploadJsonValidator = bulkUploadJsonValidator;
            _fileReader = fileReader;
            _progress = progress;
        }

        public void PackContainer(BulkUploadJson bulkUploadJson, Stream outStream, IValidationResultReporter validationResultReporter)
        {
            // The description is validated before any byte is written, so invalid input throws
            // before the zip is started; the second check raises errors collected while copying.
            _bulkUploadJsonValidator.Validate(bulkUploadJson, ValidationState.Create(), validationResultReporter);
            ThrowOnError(validationResultReporter);
            WithErrorHandling(() => ZipIt(bulkUploadJson, outStream, validationResultReporter), validationResultReporter);
            ThrowOnError(validationResultReporter);
        }

        /// <summary>
        /// Catches every exception and records only its message, so a failing file is reported
        /// while the surrounding loop goes on.
        /// </summary>
        private void WithErrorHandling(Action action, IValidationResultReporter validationResultReporter)
        {
            try
            {
                action();
            }
            catch (Exception x)
            {
                validationResultReporter.Error(x.Message);
            }
        }

        private void ThrowOnError(IValidationResultReporter validationResultReporter)
        {
            if (validationResultReporter.HasErrors)
            {
                throw new ValidationException(validationResultReporter);
            }
        }

        private void ZipIt(BulkUploadJson bulkUploadJson, Stream outStream, IValidationResultReporter validationResultReporter)
        {
            // The second argument leaves outStream open when the zip stream is disposed, so the
            // caller stays its owner and closes it.
            using (var zipOutputStream = new ZipOutputStream(outStream, true))
            {
                _sourcesByContainerPath = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var newPaths = new List<string>();
                // The list is snapshotted before walking it because ProductFiles is replaced right
                // after with the collected container paths.
                bulkUploadJson.ProductFiles.ToList().ForEach(path => HandleFile(path, zipOutputStream, newLocation => newPaths.Add(newLocation), FileType.Product, validationResultReporter));

                // With no product files the property is cleared to null rather than left as an
                // empty list.
                bulkUploadJson.ProductFiles = newPaths.Any() ? newPaths : null;
                
                bulkUploadJson.GetAllProductsWithPicture().ForEach(product =>
                    HandleFile(product.Picture, zipOutputStream, newPath => product.Picture = newPath, FileType.Picture, validationResultReporter)
                );

                bulkUploadJson.GetAllExtraInfos().ForEach(extraInfo =>
                    HandleFile(extraInfo.Location, zipOutputStream, newPath => extraInfo.Location = newPath, FileType.ExtraInfo, validationResultReporter)
                );

                bulkUploadJson.GetAllTechnicalInfos().ForEach(technicalInfo =>
                    HandleFile(technicalInfo.Location, zipOutputStream, newPath => technicalInfo.Location = newPath, FileType.TechnicalInfo, validationResultReporter)
                );

                // Written after all files so that it holds the rewritten locations.
                WriteBulkUploadJson(bulkUploadJson, zipOutputStream);
            }
        }

        private void HandleFile(string fileSource, ZipOutputStream zipOutputStream, Action<string> setNewLocationInJson, FileType fileType, IValidationResultReporter validationResultReporter)
        {
            // Example: a technical info at docs\manual.pdf maps to the technical-info folder plus
            // \manual.pdf. The description is updated before copying, so the new path is kept even
            // if the copy then fails.
            var containerPath = UniqueContainerPath(_containerPathResolver.ResolveContainerPath(fileSource, fileType), fileSource);
            setNewLocationInJson(containerPath);

            _progress.NextStep("Add '{0}' ({1}) to '{2}'", fileSource, fileType, containerPath);

            WithErrorHandling(() =>
                {
                    // A source referenced more than once resolves to one entry; only the first
                    // reference is copied, and later ones share its entry.
                    if (!zipOutputStream.ContainsEntry(containerPath))
                    {
                        CopyToZip(zipOutputStream, containerPath, fileSource, fileType);
                    }
                }, validationResultReporter);
        }

        private string UniqueContainerPath(string containerPath, string fileSource)
        {
            var extension = Path.GetExtension(containerPath) ?? string.Empty;
            var stem = containerPath.Substring(0, containerPath.Length - extension.Length);
            var candidate = containerPath;
            string knownSource;
            for (var n = 1; _sourcesByContainerPath.TryGetValue(candidate, out knownSource) && knownSource != fileSource; n++)
            {
                candidate = stem + "_" + n + extension;
            }
            _sourcesByContainerPath[candidate] = fileSource;
            return candidate;
        }

        private void CopyToZip(ZipOutputStream zipOutputStream, string containerPath, string fileSource, FileType fileType)
        {
            _fileReader.OpenReadStream(fileSource, fileType, stream =>
                {
                    // The entry is opened only once the source is readable, so a source that
                    // cannot be opened or downloaded leaves no empty entry behind.
                    zipOutputStream.PutNextEntry(containerPath);
                    stream.CopyTo(zipOutputStream);
                });
        }

        private void WriteBulkUploadJson(BulkUploadJson bulkUploadJson, ZipOutputStream zipOutputStream)
        {
            zipOutputStream.PutNextEntry(_containerPathResolver.BulkUploadJsonPath);
            _serializer.Serialize(bulkUploadJson, zipOutputStream);
        }
    }
}
