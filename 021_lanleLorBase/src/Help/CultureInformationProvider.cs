using System.Globalization;
using lanleLor.Base.Interfaces;
using lanleLor.Configuration;

namespace lanleLor.Base.Help
{
    /// <summary>The culture of the "Presentation language" setting.</summary>
    public class CultureInformationProvider : ICultureInformationProvider
    {
        private readonly ISettingsManager _settingsManager;

        public CultureInformationProvider(ISettingsManager settingsManager)
        {
            _settingsManager = settingsManager;
        }

        public CultureInfo GetCurrentCultureInfo()
        {
            var language = _settingsManager.GetValue<string>(SettingsConsts.LanguageKey);
            return string.IsNullOrEmpty(language) ? CultureInfo.CurrentUICulture : new CultureInfo(language);
        }
    }
}
