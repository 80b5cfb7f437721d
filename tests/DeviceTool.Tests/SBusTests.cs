using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using lanleLor.SBus;
using lanleLor.SBus.Model;
using lanleLor.SBus.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DeviceTool.Tests
{
    /// <summary>
    /// 127: a strand's powers and voltages, and its CSV export and import.
    /// </summary>
    public class SBusTests
    {
        private static SBusStrandsViewModel Strands(SBusManager manager) =>
            new SBusStrandsViewModel(null, manager, new EventAggregator(), SBusType.SBus1);

        private static SBusManager StrandWithChild()
        {
            var manager = new SBusManager();
            Strands(manager);
            var zone = new SBusComponent("Zone module MG-E", 100, 50, 0, 0, 0);
            manager.AddComponent(zone);
            manager.AddComponent(new SBusComponent("Keypad module", 50, 20, 0, 0, 0));
            manager.AddComponent(new SBusComponent("Infrared module IR-XB", 10, 9, 0, 0, 0) { Parent = zone }, 1);
            return manager;
        }

        [Fact]
        public void AddingComponentsCalculatesCurrentsAndVoltagesAlongTheStrand()
        {
            var rows = StrandWithChild().StrandsViewModel.SelectedStrand.ComponentsRows;
            Assert.Equal(new[] { 1, 1.1, 2 }, rows.Select(r => r.NumberOfRow));
            Assert.Equal(new double[] { 79, 9, 20 }, rows.Select(r => r.BeginingPowerConsumption));

            double kq = SBusVoltageCalculator.K * SBusVoltageCalculator.q;
            double first = 2 * 79 * 100 / 1000.0 / kq;
            Assert.Equal(first, rows[0].VoltageDrop, 9);
            Assert.Equal(first + 2 * 9 * 10 / 1000.0 / kq, rows[1].VoltageDrop, 9);
            Assert.Equal(first + 2 * 20 * 50 / 1000.0 / kq, rows[2].VoltageDrop, 9);
            Assert.Equal(13.2 - 0.5 * 79 / 1000 - rows[2].VoltageDrop, rows[2].VoltageOnComponent, 9);
        }

        [Fact]
        public void CsvExportReadsBackIntoTheSameStrand()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream, Encoding.UTF8, 1024, true))
            {
                StrandWithChild().StrandsViewModel.ExportToCsv(writer);
            }
            stream.Position = 0;

            var manager = new SBusManager();
            Strands(manager).ImportFromCsv(new StreamReader(stream));

            var rows = manager.StrandsViewModel.SelectedStrand.ComponentsRows;
            Assert.Equal(new[] { "Zone module MG-E", "Infrared module IR-XB", "Keypad module" }, rows.Select(r => r.Name));
            Assert.Equal(new double[] { 100, 10, 50 }, rows.Select(r => r.CableLength));
            Assert.Same(rows[0].Component, rows[1].Component.Parent);
            Assert.Equal(new double[] { 79, 9, 20 }, rows.Select(r => r.BeginingPowerConsumption));
        }

        [Fact]
        public void NewComponentDialogSumsTheChosenPowerGroups()
        {
            var manager = new SBusManager();
            var events = new EventAggregator();
            object closed = "open";
            events.GetEvent<lanleLor.Base.Events.BusyIndicatorViewModelEvent>().Subscribe(payload => closed = payload);
            new SBusStrandsViewModel(null, manager, events, SBusType.SBus1);

            var dialog = new SBusNewComponentViewModel(events, manager, null, null);
            Assert.Equal("Zone module MG-E", dialog.SelectedSystemComponent.Caption);
            Assert.Equal(23, dialog.PowerConsumption);
            ((SBusPowerGroupCheckboxesViewModel)dialog.SelectedSystemComponent.Groups[1]).CheckeableEntries[1].IsChecked = true;
            dialog.CableLength = 20;
            dialog.Confirm();

            Assert.Null(closed);
            Assert.Equal(38, manager.Components.Single().PowerConsumption);
            Assert.Equal(20, manager.Components.Single().CableLength);
        }

        [Fact]
        public void SBus3LimitsStrandsAndComponents()
        {
            var manager = new SBusManager();
            var strands = new SBusStrandsViewModel(null, manager, new EventAggregator(), SBusType.SBus3, 2);
            Assert.False(strands.CanAddStrands);
            for (int i = 0; i < 6; i++) manager.AddComponent(new SBusComponent("Keypad module", 1, 65, 0, 0, 0));
            Assert.Equal(5, strands.SelectedStrand.ComponentsRows.Count);
        }

        [Fact]
        public void ImportKeepsNoComponentsOfStrandsBeyondTheLimit()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var csv = new StringBuilder();
            for (int strand = 1; strand <= 3; strand++)
            {
                csv.AppendLine(strand + ". Strand").AppendLine("No;Length;Component;mA;mA;V;V").AppendLine("1;10;Keypad module;20;20;0;0").AppendLine();
            }
            var manager = new SBusManager();
            var strands = new SBusStrandsViewModel(null, manager, new EventAggregator(), SBusType.SBus3);

            strands.ImportFromCsv(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(csv.ToString()))));

            Assert.Equal(2, manager.Components.Count);
            Assert.Equal(2, strands.Strands.Sum(s => s.ComponentsRows.Count));
        }
    }
}
