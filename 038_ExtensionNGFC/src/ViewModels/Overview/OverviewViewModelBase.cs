/*
 * Base view model for a device overview. It keeps the device, exposes a row collection that raises
 * a change notice when the whole collection is swapped, and turns an output's configuration into a
 * short symbol. AddRows, RemoveRows and OnLeave are empty virtual hooks for subclasses.
 */
using System.Collections.ObjectModel;
using Extension.NGFC.Devices;
using lanleLor.Base;
using Extension.NGFC.Model;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels.Overview
{	
    public class OverviewViewModelBase : ViewModelBase
    {
        protected NgfcDevice Device { get; }

        private ObservableCollection<OverviewRowBase> _rows;
        public ObservableCollection<OverviewRowBase> Rows
        {
            get => _rows;
            set
            {
                _rows = value;
                // Fires only when the collection is replaced. Rows added to or removed from the
                // current collection are reported by ObservableCollection.
                OnPropertyChanged("Rows");
            }
        }

        /// <summary>
        /// Placeholder text for subclasses. This class does not use it.
        /// </summary>
        protected string Unavailable = "-";

        public OverviewViewModelBase(NgfcDevice device)
        {
            Device = device;
        }

       /// <summary>
       /// The output is cast to byte, so 256 wraps to 0. Any configuration other than Blind,
       /// Shutter or Light returns an empty string.
       /// </summary>
       protected string GetOperatingMode(int output)
        {
            OutputConfiguration operatingMode = Device.GetOutputConfiguration((byte)output);
            switch (operatingMode)
            {
                case OutputConfiguration.Blind:
                    return "☰⇅";
                case OutputConfiguration.Shutter:
                    return "☰";
                case OutputConfiguration.Light:
                    return "⌥";
            }
            return string.Empty;
        }

        public virtual void AddRows()
        {

        }

        public virtual void RemoveRows()
        {

        }

        /// <summary>Called when the tab showing the overview is left: stop following the device's values.</summary>
        public virtual void OnLeave()
        {
        }
    }
}
