/*
 * Processes a batch of description files one at a time, writing each to a zip of the same name
 * beside it and collecting failures per file instead of stopping. Each file runs with the current
 * directory set to its own folder, so relative sources inside it resolve there. Each file also
 * gets a fresh reporter, so entries don't mix between files. The input format is chosen by
 * extension; files with an unsupported extension are skipped without any entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator
{
    public class Generator
    {
        private readonly IContainerGenerator _containerGenerator;
        private readonly Func<IValidationResultReporter> _getValidationResultReporter;

        public Generator(IContainerGenerator containerGenerator, Func<IValidationResultReporter> getValidationResultReporter)
        {
            _containerGenerator = containerGenerator;
            _getValidationResultReporter = getValidationResultReporter;
        }

        public void Generate(string[] files, Dictionary<string, IEnumerable<ValidationResultEntry>> collectedErrors)
        {
            foreach (var file in files)
            {
                try
                {
                    OnRelativeFolder(file, GenerateContainer);
                }
                catch (ValidationException x)
                {
                    // Validation failures keep every collected entry, while other exceptions
                    // become a single error entry. Because Add is used, a path already present in
                    // collectedErrors makes this throw and ends the loop.
                    collectedErrors.Add(file, x.Reporter.Entries.ToList());
                }
                catch (Exception x)
                {
                    collectedErrors.Add(file, new List<ValidationResultEntry> {ValidationResultEntry.AsError(x.Message)});
                }
            }
        }

        private void OnRelativeFolder(string file, Action<string> action)
        {
            var originalFolder = Directory.GetCurrentDirectory();
            try
            {
                // FileReader resolves relative sources against the current directory, so this
                // makes them relative to the description file; the finally block restores the old
                // directory even on failure.
                var fullPath = Path.GetFullPath(file);
                Directory.SetCurrentDirectory(Path.GetDirectoryName(fullPath));

                action(fullPath);
            }
            finally
            {
                Directory.SetCurrentDirectory(originalFolder);
            }
        }

        private void GenerateContainer(string file)
        {
            var inFileInfo = new FileInfo(file);
            if (!HasSupportedExtension(inFileInfo))
            {
                return;
            }

            // For example, cat.xlsx produces cat with the zip extension in the same folder; an
            // existing file there is overwritten.
            var outFileInfo = new FileInfo(Path.ChangeExtension(inFileInfo.FullName, FileExtensions.Zip));

            try
            {
                using (var inFileStream = inFileInfo.OpenRead())
                using (var outFileStream = outFileInfo.Create())
                {
                    // A new reporter is made for each file, so one file's errors never appear
                    // among another's entries.
                    _executeForExtension[inFileInfo.GetExtensionWithoutDot()](_containerGenerator, inFileStream, outFileStream, _getValidationResultReporter());
                }
            }
            catch (Exception)
            {
                // Any failure removes the partly written zip so no broken container is left, and
                // the exception is rethrown for Generate to record.
                DeleteFileIfPresent(outFileInfo);
                throw;
            }
        }

        private readonly IDictionary<string, Action<IContainerGenerator, Stream, Stream, IValidationResultReporter>> _executeForExtension = new Dictionary
            <string, Action<IContainerGenerator, Stream, Stream, IValidationResultReporter>>
        {
            {FileExtensions.Json, (generator, @in, @out, reporter) => generator.GenerateFromJson(@in, @out, reporter)},
            {FileExtensions.Xlsx, (generator, @in, @out, reporter) => generator.GenerateFromExcel(@in, @out, reporter)},
            {FileExtensions.Xml, (generator, @in, @out, reporter) => generator.GenerateFromXml(@in, @out, reporter)}
        };

        private static bool HasSupportedExtension(FileInfo fileInfo)
        {
            return fileInfo.HasExtension(FileExtensions.Xlsx) || fileInfo.HasExtension(FileExtensions.Json) || fileInfo.HasExtension(FileExtensions.Xml);
        }

        private static void DeleteFileIfPresent(FileInfo fileInfo)
        {
            // FileInfo may hold a cached Exists value from before the zip was created.
            fileInfo.Refresh();

            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
        }
    }
}
