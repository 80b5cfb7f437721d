using System;
using lanleLor.Base.Interfaces;
using lanleLor.Configuration;

namespace lanleLor.GUI
{
    /// <summary>
    /// The brand the tool runs as, from the "Brand" setting that the branding configurator writes.
    /// A setting that names no brand means the tool for both brands.
    /// </summary>
    public class Branding : IBranding
    {
        private readonly ISettingsManager _settingsManager;

        public Branding(ISettingsManager settingsManager)
        {
            _settingsManager = settingsManager;
            var brand = settingsManager.GetValue<string>(SettingsConsts.BrandingKey);
            CurrentBranding = Enum.TryParse(brand, true, out BrandingMode mode) ? mode : BrandingMode.Both;
        }

        public BrandingMode CurrentBranding { get; }

        public string UpdateSource
        {
            get
            {
                var brandSource = _settingsManager.GetValue<string>(SettingsConsts.UpdateSourceLocationKey + " " + CurrentBranding);
                return string.IsNullOrEmpty(brandSource) ? _settingsManager.GetValue<string>(SettingsConsts.UpdateSourceLocationKey) : brandSource;
            }
        }
    }
}
