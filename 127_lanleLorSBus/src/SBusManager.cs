/*
 * Coordinates the component list of an S-Bus layout. The constructor fetches the catalogue of
 * selectable system components. Adding, removing and updating components are forwarded to the
 * strands view model held in StrandsViewModel. Power, cable length and highest voltage drop are
 * computed on demand over that view model's Components, so they reflect the list at the moment of
 * the call. StrandsViewModel must be assigned before any of these members is used, since each one
 * dereferences it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using lanleLor.Base.ViewModels;
using lanleLor.SBus.Model;
using lanleLor.SBus.ViewModels;

namespace lanleLor.SBus
{
    public class SBusManager : ISBusManager
    {
        public SBusManager()
        {
            // The factory hands back its own static collection, so every manager shares one
            // catalogue instance.
            SystemComponents = SBusSystemComponentsFactory.Create();
        }

        public SBusViewModel CurrentSBusViewModel { get; set; }

        public double CalculatePowerConsumption()
        {
            return Components.Sum(component => component.PowerConsumption);
        }

        public double CalculateCableLength()
        {
            return Components.Sum(component => component.CableLength);
        }

        public double GetHighestVoltageDrop()
        {
            // An ascending sort followed by taking the last element yields the largest drop; an
            // empty list gives null and therefore 0.
            return Components.OrderBy(component => component.VoltageDrop).LastOrDefault()?.VoltageDrop ?? 0;
        }

        public ICollection<SBusSystemComponentViewModel> SystemComponents { get; }
        public ObservableCollection<SBusComponent> Components => StrandsViewModel.Components;

        private bool CanAddComponent(SBusComponent component)
        {
            // A component with a Parent is always accepted; one without a Parent is accepted only
            // while the strands view model allows more components.
            return component.Parent != null || StrandsViewModel.CanAddMoreComponents;
        }

        public void AddComponent(SBusComponent component, int index = -1)
        {
            if (!CanAddComponent(component))
            {
                return;
            }

            if (index == -1)
            {
                // The default of -1 inserts into the shared Components list at the selected
                // strand's row count, not at the list's end; with 3 rows the component lands at
                // index 3.
                var insertIndex = StrandsViewModel.SelectedStrand.ComponentsRows.Count;
                StrandsViewModel.Components.Insert(insertIndex, component);
            }
            else
            {
                StrandsViewModel.Components.Insert(index, component);
            }
        }

        public void RemoveComponent(SBusComponent component)
        {
            StrandsViewModel.Components.Remove(component);
        }

        public void UpdateComponent(SBusComponent component)
        {
            // Recalculates the selected strand whatever component is passed in.
            StrandsViewModel.SelectedStrand.UpdateCalculations();
        }

        public void RemoveStrand(SBusStrandViewModel strand)
        {
            StrandsViewModel.RemoveStrand(strand);
        }

        public SBusStrandsViewModel StrandsViewModel { get; set; }
        public SBusOverviewViewModel OverviewModel { get; set; }
    }
}
