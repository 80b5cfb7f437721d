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
            CurrentBranding = Enum.TryParse(brand, false, out BrandingMode mode) ? mode : BrandingMode.Both;
        }

        public BrandingMode CurrentBranding { get; }

        /// <summary>The update server of the brand ("Update source location &lt;brand&gt;"), or the general one.</summary>
        public string UpdateSource
        {
            get
            {
                switch (CurrentBranding)
                {
                    case BrandingMode.DRAVEVIO: return _settingsManager.GetValue<string>(SettingsConsts.UpdateSourceLocationDRAVEVIOKey);
                    case BrandingMode.MELMENEX: return _settingsManager.GetValue<string>(SettingsConsts.UpdateSourceLocationMELMENEXKey);
                    case BrandingMode.Zalriza: return _settingsManager.GetValue<string>(SettingsConsts.UpdateSourceLocationZalrizaKey);
                    case BrandingMode.Quasario: return _settingsManager.GetValue<string>(SettingsConsts.UpdateSourceLocationQuasarioKey);
                    default: return _settingsManager.GetValue<string>(SettingsConsts.UpdateSourceLocationKey);
                }
            }
        }
    }
}
