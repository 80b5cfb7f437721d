using lanleLor.Base.ViewModels;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// One choice of a power group: its text and the current it draws in mA.
    /// </summary>
    public class SBusPowerConsumptionEntryViewModel : ViewModelBase
    {
        public SBusPowerConsumptionEntryViewModel(string name, double powerConsumption)
        {
            Name = name;
            PowerConsumption = powerConsumption;
        }

        public string Name { get; }

        public double PowerConsumption { get; }
    }
}
