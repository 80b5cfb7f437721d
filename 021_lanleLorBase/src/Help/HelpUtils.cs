using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using lanleLor.Base.Interfaces;

namespace lanleLor.Base.Help
{
    /// <summary>
    /// Finds a screen's help page: an HTML (or MHTML) file embedded in the screen's assembly, "{0}" in
    /// its name standing for the presentation language. The page is extracted into the temporary
    /// folder, where the help pane opens it.
    /// </summary>
    public class HelpUtils : IHelpUtils
    {
        private readonly ICultureInformationProvider _cultureInformationProvider;

        public HelpUtils(ICultureInformationProvider cultureInformationProvider)
        {
            _cultureInformationProvider = cultureInformationProvider;
        }

        public Uri GetHelpSource(string fileName)
        {
            var resourceName = string.Format(CultureInfo.InvariantCulture, fileName, _cultureInformationProvider.GetCurrentCultureInfo().TwoLetterISOLanguageName);
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(resourceName));
            return assembly == null ? null : GetHelpSource(resourceName, assembly);
        }

        public Uri GetHelpSource(string fileName, Assembly assembly)
        {
            using (var stream = assembly.GetManifestResourceStream(fileName))
            {
                if (stream == null)
                    return null;
                var extension = Path.GetExtension(fileName).TrimStart('.');
                return new Uri(ExtractHelp(stream, Path.GetFileNameWithoutExtension(fileName), extension));
            }
        }

        public string ExtractHelp(Stream stream, string fileName, string extension = "html")
        {
            var directory = Path.Combine(Path.GetTempPath(), "lanleLorHelp");
            Directory.CreateDirectory(directory);
            var path = Path.Combine(directory, fileName + "." + extension);
            using (var file = File.Create(path))
                stream.CopyTo(file);
            return path;
        }
    }
}
