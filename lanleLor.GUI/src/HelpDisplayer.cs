using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.GUI
{
    /// <summary>
    /// The help pane of the main window: a screen asks for its help page, which is an HTML file
    /// embedded in the screen's assembly ("{0}" in its name stands for the presentation language).
    /// The page is extracted into the temporary folder and shown.
    /// </summary>
    public class HelpDisplayer : NotifyPropertyChanged, IHelpDisplayer, IHelpUtils
    {
        private readonly ICultureInformationProvider _cultureInformationProvider;
        private Uri _currentHelp;

        public HelpDisplayer(ICultureInformationProvider cultureInformationProvider)
        {
            _cultureInformationProvider = cultureInformationProvider;
        }

        public IHelpUtils HelpUtils => this;

        public Uri CurrentHelp
        {
            get => _currentHelp;
            private set { _currentHelp = value; OnPropertyChanged(); }
        }

        public void DisplayHelp(Uri helpUri)
        {
            CurrentHelp = helpUri;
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
