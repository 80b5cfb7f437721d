using System.Collections.Generic;
using System.Collections.ObjectModel;
using lanleLor.SBus.Model;
using lanleLor.SBus.ViewModels;

namespace lanleLor.SBus
{
    public interface ISBusManager
    {
        SBusViewModel CurrentSBusViewModel { get; set; }
        SBusStrandsViewModel StrandsViewModel { get; set; }
        SBusOverviewViewModel OverviewModel { get; set; }
        ICollection<SBusSystemComponentViewModel> SystemComponents { get; }
        ObservableCollection<SBusComponent> Components { get; }

        double CalculatePowerConsumption();
        double CalculateCableLength();
        double GetHighestVoltageDrop();
        void AddComponent(SBusComponent component, int index = -1);
        void RemoveComponent(SBusComponent component);
        void UpdateComponent(SBusComponent component);
        void RemoveStrand(SBusStrandViewModel strand);
    }

    /// <summary>
    /// Bus types: sbus2 names the same bus as SBus1 (up to ten strands, any number of components per strand).
    /// </summary>
    public enum SBusType
    {
        SBus1 = 1,
        sbus2 = SBus1,
        SBus3 = 3
    }

    /// <summary>
    /// Writes its part of the S-bus layout to a CSV file and reads it back.
    /// </summary>
    public interface ICsvManager
    {
        void ExportToCsv(System.IO.StreamWriter streamWriter);
        void ImportFromCsv(System.IO.StreamReader streamReader);
    }
}
