/*
 * Base for tab entries: it stores a fixed header and the device for subclasses, plus Content, a
 * view model that only subclasses can replace.
 */
using Extension.NGFC.Devices;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    public abstract class TabItemViewModel : ViewModelBase
    {
        protected readonly NgfcDevice Device;

        public string Header { get; }

        public ViewModelBase Content { get; protected set; }

        protected TabItemViewModel(string header, NgfcDevice device)
        {
            Header = header;
            Device = device;
        }
    }
}
