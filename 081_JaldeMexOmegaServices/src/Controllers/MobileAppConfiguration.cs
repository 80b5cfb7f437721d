/*
 * Holds the mobile app options, cloud connectivity and automatic updates, as change-notifying
 * flags that both start false. It also offers a command that opens the mobile app page named in
 * the resources. The command is wired up in the constructor, so it is ready as soon as the object
 * exists.
 */
using JaldeMex.Omega.Common.Controls.Helpers;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using System.Diagnostics;
using System.Windows.Input;

namespace JaldeMex.Omega.Services.Controllers
{
    public class MobileAppConfiguration : NotifyPropertyChangedBase
    {
        private bool _cloudConnectivityEnabled;
        private bool _automaticUpdatesEnabled;
        private IDefaultPathHelper defaultPathHelper;

        public ICommand UserGuideOpenCommand { get; set; }

        public bool CloudConnectivityEnabled
        {
            get => _cloudConnectivityEnabled;
            set
            {
                if (_cloudConnectivityEnabled != value)
                {
                    _cloudConnectivityEnabled = value;
                    OnPropertyChanged(nameof(CloudConnectivityEnabled));
                }
            }
        }
        public bool AutomaticUpdatesEnabled
        {
            get => _automaticUpdatesEnabled;
            set
            {
                if (_automaticUpdatesEnabled != value)
                {
                    _automaticUpdatesEnabled = value;
                    OnPropertyChanged(nameof(AutomaticUpdatesEnabled));
                }
            }
        }

        public MobileAppConfiguration()
        {
            defaultPathHelper = DIHelper.GetRequiredService<IDefaultPathHelper>() as IDefaultPathHelper;
            UserGuideOpenCommand = new DelegateCommand(UserGuideOpenCommandExecute);
        }

        private void UserGuideOpenCommandExecute()
        {
            var url = Resources.Resources_Controllers.txtMobileAppUrl;

            // UseShellExecute lets the shell hand the URL to its registered handler, usually the
            // browser; without it the URL would be started as an executable file.
            var psi = new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            };
            Process.Start(psi);
        }
    }
}
