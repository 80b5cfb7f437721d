using lanleLor.Base.ViewModels;
using lanleLor.Ip.IPRS30;

namespace lanleLor.Ip.ViewModels.Unicast
{
    /// <summary>One row of a unicast group: a member router (or, in the derived template, an address being added).</summary>
    public class UnicastGroupItemViewModel : ViewModelBase
    {
        public UnicastGroupItemViewModel()
        {
        }

        public UnicastGroupItemViewModel(IUnicastDevice device)
        {
            Device = device;
        }

        public IUnicastDevice Device { get; }

        public string Address => Device?.IPAddress?.ToString();
    }
}
