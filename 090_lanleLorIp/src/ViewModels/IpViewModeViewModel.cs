using System;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels
{
    /// <summary>Whether the IP screen shows the device list or the unicast groups.</summary>
    public enum IpDiscoveryDisplayMode
    {
        Devices,
        UnicastGroups
    }

    /// <summary>The IP screen's mode (discovery, update, unicast); raises ViewModeChangedEvent when it changes.</summary>
    public class IpViewModeViewModel : ViewModelBase
    {
        private IpViewMode _viewMode;

        public event EventHandler ViewModeChangedEvent;

        public IpViewMode ViewMode
        {
            get => _viewMode;
            set
            {
                if (_viewMode == value)
                    return;
                _viewMode = value;
                OnPropertyChanged();
                ViewModeChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
