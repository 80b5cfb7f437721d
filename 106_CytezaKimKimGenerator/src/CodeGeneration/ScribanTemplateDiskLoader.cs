using Scriban.Runtime;
using System.IO;
using System.Threading.Tasks;

namespace Cyteza.Kim.KimGenerator.CodeGeneration
{
    /// <summary>
    /// Implements an <see cref="ITemplateLoader"/> to resolve file from the disk. This is the default way of loading templates.
    /// </summary>
    /// <seealso cref="Scriban.Runtime.ITemplateLoader" />
    public class ScribanTemplateDiskLoader : ITemplateLoader
    {
        /// <summary>
        /// Gets the path of the template to be used for a Scriban include.
        /// </summary>
        /// <param name="context">Template context</param>
        /// <param name="callerSpan">Caller span for generating an error</param>
        /// <param name="templateName">Name of the template as requested by Scriban</param>
        public string GetPath(Scriban.TemplateContext context, Scriban.Parsing.SourceSpan callerSpan, string templateName)
        {
            // Use only directory name/filename - don't use path
            string templatePath = Path.Combine("templates", templateName);

            return Path.Combine(KimGeneratorRootPath.Value, templatePath);
        }

        public string Load(Scriban.TemplateContext context, Scriban.Parsing.SourceSpan callerSpan, string templatePath)
        {
            return File.ReadAllText(templatePath);
        }

        public ValueTask<string> LoadAsync(Scriban.TemplateContext context, Scriban.Parsing.SourceSpan callerSpan, string templatePath)
        {
            return new ValueTask<string>(Load(context, callerSpan, templatePath));
        }
    }
}
