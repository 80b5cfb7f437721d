using System.Collections.ObjectModel;
using System.Linq;
using lanleLor.Base.ViewModels;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// A kind of device that can sit on a strand, with the power groups that make up its consumption.
    /// </summary>
    public class SBusSystemComponentViewModel : ViewModelBase
    {
        public string Caption { get; set; }

        public SBusType Type { get; set; } = SBusType.SBus1;

        public ObservableCollection<SBusPowerGroupViewModel> Groups { get; } = new ObservableCollection<SBusPowerGroupViewModel>();

        public double PowerConsumption
        {
            get { return Groups.Sum(group => group.PowerConsumption); }
        }
    }
}
