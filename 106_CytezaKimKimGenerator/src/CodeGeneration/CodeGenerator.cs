/*
 * Renders C# source files from Scriban templates kept in the templates folder under
 * KimGeneratorRootPath.Value, and copies ontology files with a provenance line. Each public Write
 * method picks a template and an output name taken from the ClassTemplate, then calls
 * WriteClassTemplate or WriteBuilderTemplate. Those methods parse the template, render it through
 * RenderTemplate with the ClassTemplate as the global model, and write the file. Templates are
 * read and parsed again on every call. ClearDirectory and DeleteDirectory prepare output folders
 * and do nothing when a folder is absent.
 */
using System;
using System.IO;
using System.Text;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models;
using Scriban.Runtime;

namespace Cyteza.Kim.KimGenerator.CodeGeneration
{
    using System.Linq;
    using Scriban;

    public static class CodeGenerator
    {
        /// <summary>
        /// Writes the copy with a UTF-8 '#' header line naming the relative path, then appends the
        /// source file resolved against KimGeneratorRootPath.Value, and reopens the copy for
        /// reading. The returned stream belongs to the caller, who must dispose it.
        /// </summary>
        public static Stream CreateAndOpenOntologyCopy(string ontologyRelativePath, string ontologyCopyPath)
        {
            // FileMode.Create overwrites an existing copy. This writing handle must be closed
            // before the reopen at the end, because File.Open with only a mode shares nothing.
            using (var ontologyCopy = File.Open(ontologyCopyPath, FileMode.Create))
            {
                var comment = Encoding.UTF8.GetBytes($"# Generated from file: {ontologyRelativePath}\n");
                ontologyCopy.Write(comment, 0, comment.Length);

                using (var ontology =
                       File.OpenRead(Path.Combine(KimGeneratorRootPath.Value, ontologyRelativePath)))
                {
                    ontology.CopyTo(ontologyCopy);
                }
            }

            return File.OpenRead(ontologyCopyPath);
        }

        public static void WriteMutableClass(ClassTemplate classTemplate, string rootFolderPath)
        {
            var templatePath = Path.Combine(KimGeneratorRootPath.Value, "templates", "class_mutable.scriban");
            WriteClassTemplate(classTemplate, templatePath, rootFolderPath,
                               classTemplate.ClassName.UnqualifiedName.MutableName);
        }

        public static void WriteImmutableClass(ClassTemplate classTemplate, string rootFolderPath)
        {
            var templatePath = Path.Combine(KimGeneratorRootPath.Value, "templates", "class_immutable.scriban");
            WriteClassTemplate(classTemplate, templatePath, rootFolderPath,
                               classTemplate.ClassName.UnqualifiedName.ImmutableName);
        }

        public static void WriteAgnosticInterface(ClassTemplate classTemplate, string rootFolderPath)
        {
            var templatePath = Path.Combine(KimGeneratorRootPath.Value, "templates", "interface_agnostic.scriban");
            WriteClassTemplate(classTemplate, templatePath, rootFolderPath,
                               classTemplate.InterfaceName.UnqualifiedName.AgnosticName);
        }

        public static void WriteMutableInterface(ClassTemplate classTemplate, string rootFolderPath)
        {
            var templatePath = Path.Combine(KimGeneratorRootPath.Value, "templates", "interface_mutable.scriban");
            WriteClassTemplate(classTemplate, templatePath, rootFolderPath,
                               classTemplate.InterfaceName.UnqualifiedName.MutableName);
        }

        public static void WriteImmutableInterface(ClassTemplate classTemplate, string rootFolderPath)
        {
            var templatePath = Path.Combine(KimGeneratorRootPath.Value, "templates", "interface_immutable.scriban");
            WriteClassTemplate(classTemplate, templatePath, rootFolderPath,
                               classTemplate.InterfaceName.UnqualifiedName.ImmutableName);
        }

        public static void WriteBuilderForMutable(ClassTemplate realClassTemplate, string builderFolderPath)
        {
            var templatePath = Path.Combine(KimGeneratorRootPath.Value, "templates", "builder.scriban");
            WriteBuilderTemplate(realClassTemplate, templatePath, builderFolderPath);
        }

        /// <summary>
        /// Throws ArgumentNullException before any file I/O when the model is null. The output goes
        /// to rootFolderPath combined with the model's FolderPath, and missing folders are created.
        /// The file is named prefix + name + ".cs" and is overwritten if it exists.
        /// </summary>
        private static void WriteClassTemplate(ClassTemplate realClassTemplate, string templatePath, string rootFolderPath,
                                                string fileName, string fileNamePrefix = "")
        {
            realClassTemplate = realClassTemplate ?? throw new ArgumentNullException(nameof(realClassTemplate));
            var template = Template.Parse(File.ReadAllText(templatePath));
            var fileContent = RenderTemplate(template, realClassTemplate);
            var folderPath = Path.Combine(rootFolderPath, realClassTemplate.FolderPath);
            Directory.CreateDirectory(folderPath);
            File.WriteAllText(Path.Combine(folderPath, $"{fileNamePrefix}{fileName}.cs"), fileContent);
        }
        /// <summary>
        /// Unlike WriteClassTemplate, this ignores the model's FolderPath and writes straight into
        /// builderPath. The file name is the mutable class name plus "Builder", so a MutableName of
        /// Person gives PersonBuilder.cs.
        /// </summary>
        private static void WriteBuilderTemplate(ClassTemplate realClassTemplate, string templatePath,
                                                string builderPath)
        {
            realClassTemplate = realClassTemplate ?? throw new ArgumentNullException(nameof(realClassTemplate));
            var template = Template.Parse(File.ReadAllText(templatePath));
            var fileContent = RenderTemplate(template, realClassTemplate);
            Directory.CreateDirectory(builderPath);
            File.WriteAllText(Path.Combine(builderPath, $"{realClassTemplate.ClassName.UnqualifiedName.MutableName}Builder.cs"), fileContent);
        }

        /// <summary>
        /// The model's public members are imported into a ScriptObject that is pushed as the global
        /// scope, so templates read them as top-level variables under Scriban's default snake_case
        /// renaming. Every output line is right-trimmed and the lines are rejoined with '\n', so
        /// any '\r' from CRLF endings is dropped as well.
        /// </summary>
        private static string RenderTemplate(Template template, Object model)
        {
            try
            {
                var scribanContext = new TemplateContext();
                var scribanModel = new ScriptObject();
                scribanModel.Import(model);

                // Include statements inside templates are resolved through
                // ScribanTemplateDiskLoader.
                scribanContext.TemplateLoader = new ScribanTemplateDiskLoader();
                scribanContext.PushGlobal(scribanModel);

                var rendered = template.Render(scribanContext);
                // remove whitespace from the end of the lines, ideally Scriban would also do that itself
                return string.Join("\n", rendered.Split('\n').Select(l => l.TrimEnd()));
            }
            catch (Exception e)
            {
                // Don't show the exception from Template.Render, it's lacking the stack trace.
                if (e.InnerException != null)
                    throw e.InnerException;

                // When there is no inner exception, the original is rethrown with its stack trace
                // intact.
                throw;
            }
        }

        /// <summary>
        /// Recursively deletes every subdirectory but keeps the files directly inside the folder
        /// and the folder itself. A missing folder is a no-op.
        /// </summary>
        public static void ClearDirectory(string pathToDirectory)
        {
            var directory = new DirectoryInfo(pathToDirectory);
            if (!directory.Exists)
            {
                return;
            }

            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                subDirectory.Delete(true);
            }
        }

        /// <summary>
        /// Removes the folder itself together with all of its contents.
        /// </summary>
        public static void DeleteDirectory(string pathToDirectory)
        {
            if (Directory.Exists(pathToDirectory))
                Directory.Delete(pathToDirectory, true);
        }
    }
}
