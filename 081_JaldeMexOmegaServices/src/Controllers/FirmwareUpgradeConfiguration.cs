/*
 * Holds the firmware-upgrade switch for the controller and builds a display label for the update
 * firmware version. The label is computed on every read from the current controller environment
 * and the firmware image service, both resolved through DIHelper. The label is left out of JSON.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;
using JaldeMex.Omega.Configuration.ControllerEnvironment;
using JaldeMex.Omega.Services.ControllerUpgrade;
using System;
using static JaldeMex.Omega.Services.Resources.Resources_Controllers;

namespace JaldeMex.Omega.Services.Controllers
{
    public class FirmwareUpgradeConfiguration : NotifyPropertyChangedBase
    {
        private bool _firmwareUpgradeEnabled;

        public bool FirmwareUpgradeEnabled
        {
            get => _firmwareUpgradeEnabled;

            set
            {
                if (_firmwareUpgradeEnabled != value)
                {
                    _firmwareUpgradeEnabled = value;
                    OnPropertyChanged(nameof(FirmwareUpgradeEnabled));
                }
            }
        }

        [JsonIgnore]
        public string Version
        {
            get
            {
                IControllerEnvironmentService environmentService = DIHelper.GetRequiredService<IControllerEnvironmentService>() as IControllerEnvironmentService;
                IControllerFirmwareImage firmwareService = DIHelper.GetRequiredService<IControllerFirmwareImage>() as IControllerFirmwareImage;
                string version = firmwareService
                    .GetUpdateVersion(environmentService.Environment)?.VersionId;
                // The environment picks the prefix, so Production with version v gives "prod v".
                // Any environment not listed gives an empty string. A missing update gives the
                // prefix followed by a space with nothing after it.
                switch (environmentService.Environment)
                {
                    case ControllerEnvironmentType.Production:
                        return $"prod {version}";
                    case ControllerEnvironmentType.QA:
                        return $"QA {version}";
                    case ControllerEnvironmentType.Test:
                        return $"Test {version}";
                    case ControllerEnvironmentType.PreProduction:
                        return $"Pre-prod {version}";
                }
                return string.Empty;
            }
        }

    }

}
