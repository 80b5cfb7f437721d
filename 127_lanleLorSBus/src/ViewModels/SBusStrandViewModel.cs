/*
 * Manages one strand of the bus. It mirrors the manager's component collection as row view models,
 * numbers the rows as parents and children, and recalculates power at the beginning, voltage drops
 * and voltages. Changes arrive through the manager's Components CollectionChanged event, which the
 * strand acts on only while it is the strands view model's SelectedStrand, and each change ends in
 * UpdateCalculations, which also publishes UpdateCalculationsEvent. A strand with Number 0 is the
 * placeholder used for adding new strands. The same class writes and reads the strand's block of
 * the semicolon-separated CSV file.
 */
using System.Collections.ObjectModel;
using System.Windows;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.SBus.Event;
using lanleLor.SBus.Localization;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using lanleLor.SBus.Converters;
using lanleLor.SBus.Model;

namespace lanleLor.SBus.ViewModels
{
    public partial class SBusStrandViewModel : ViewModelBase, ICsvManager
    {
        private readonly ISBusManager _manager;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IEventAggregator _eventAggregator;
        private readonly SBusStrandAddHeaderViewModel _addHeader;
        private readonly SBusStrandHeaderViewModel _strandHeader;
        private ObservableCollection<SBusStrandRowViewModel> _componentsRows;
        private int _number;

        public ObservableCollection<SBusStrandRowViewModel> ComponentsRows
        {
            get { return _componentsRows; }
            set
            {
                if (Equals(_componentsRows, value))
                {
                    return;
                }
                _componentsRows = value;
                OnPropertyChanged("ComponentsRows");
            }
        }

        public SBusStrandHeaderViewModel HeaderViewModel
        {
            // Numbered strands show the normal header with its remove button, and the placeholder
            // strand with Number 0 shows the add header.
            get { return Number > 0 ? (SBusStrandHeaderViewModel)_strandHeader : _addHeader; }
        }

        public ISBusManager Manager
        {
            get { return _manager; }
        }

        public Visibility IsVisible
        {
            // Real strands are always shown, while the placeholder is collapsed once CanAddStrands
            // reports that the limit is reached.
            get
            {
                if (Number != 0)
                {
                    return Visibility.Visible;
                }
                if (!_manager.StrandsViewModel.CanAddStrands)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public int Number
        {
            get { return _number; }
            // Internal so the strands view model can renumber strands; the header choice and the
            // visibility depend on the number, so both are raised as well.
            internal set
            {
                if (_number == value)
                {
                    return;
                }
                _number = value;
                OnPropertyChanged("HeaderViewModel");
                OnPropertyChanged("IsVisible");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default. On Yes the row is removed here first and
        /// the component is then removed from the manager, so the change handler finds no row left
        /// to remove.
        /// </summary>
        internal void RemoveSystemComponent(SBusStrandRowViewModel row)
        {
            var message = LocalizableStrings.Localized("RemoveComponentCaption");
            var result = _messageBoxService.Show(message, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
                ComponentsRows.Remove(row);
                _manager.RemoveComponent(row.Component);
            }
        }

        /// <summary>
        /// Editing and adding a child both open SBusNewComponentViewModel through
        /// BusyIndicatorViewModelEvent; editing passes the component as the one to edit, while
        /// adding a child passes it as the parent.
        /// </summary>
        internal void EditSystemComponent(SBusStrandRowViewModel row)
        {
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(new SBusNewComponentViewModel(_eventAggregator, _manager, row.Component, null));
        }

        internal void AddChildSystemComponent(SBusStrandRowViewModel row)
        {
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(new SBusNewComponentViewModel(_eventAggregator, _manager, null, row.Component));
        }

        /// <summary>
        /// The copy is handed to the manager with the source row's index, so its row is inserted by
        /// Components_CollectionChanged like any other addition.
        /// </summary>
        internal void CopySystemComponent(SBusStrandRowViewModel row)
        {
            var component = row.Component.Clone() as SBusComponent;
            var index = ComponentsRows.IndexOf(row);
            _manager.AddComponent(component, index);
        }

        /// <summary>
        /// Subscribes to the manager's component collection, and the subscription lasts until
        /// Unload removes it.
        /// </summary>
        public SBusStrandViewModel(IMessageBoxService messageBoxService, ISBusManager manager, IEventAggregator eventAggregator, int number)
        {
            _messageBoxService = messageBoxService;
            _manager = manager;
            _eventAggregator = eventAggregator;
            Number = number;
            _addHeader = new SBusStrandAddHeaderViewModel(this, manager);
            _strandHeader = new SBusStrandHeaderViewModel(this, manager);
            ComponentsRows = new ObservableCollection<SBusStrandRowViewModel>();
            manager.Components.CollectionChanged += Components_CollectionChanged;
        }

        public void RemoveSelf()
        {
            var message = LocalizableStrings.Localized("RemoveStrandCaption");
            var result = _messageBoxService.Show(message, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
                _manager.RemoveStrand(this);
            }
        }

        /// <summary>
        /// ToList takes a snapshot because removing components from the manager can fire
        /// Components_CollectionChanged, which edits ComponentsRows while this loop is still
        /// enumerating.
        /// </summary>
        public override void Unload()
        {
            foreach (var component in ComponentsRows.ToList())
            {
                _manager.RemoveComponent(component.Component);
            }
            ComponentsRows.Clear();
            _manager.Components.CollectionChanged -= Components_CollectionChanged;
            base.Unload();
        }

        /// <summary>
        /// The order matters. Numbers are refreshed first because the power and drop passes sort
        /// rows by NumberOfRow, drops are accumulated next, and voltages are computed last. Every
        /// row then gets the current component limit and refreshes all its bindings.
        /// </summary>
        public void UpdateCalculations()
        {
            RefreshNumbers();
            CalculatePowersAtBeginning();
            UpdateVoltageDrops();
            CalculateVoltages();
            var canAddMoreComponents = _manager.StrandsViewModel.CanAddMoreComponents;
            foreach (var row in ComponentsRows)
            {
                row.CanAddMoreComponents = canAddMoreComponents;
                row.RefreshAllProperties();
            }

            _eventAggregator.GetEvent<UpdateCalculationsEvent>().Publish(null);
        }

        private void Components_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the strand selected in the strands view model reacts, so additions go to that
            // strand alone and other strands ignore the change.
            if (ReferenceEquals(this, _manager.StrandsViewModel.SelectedStrand))
            {
                if (e.NewItems != null)
                {
                    foreach (var row in e.NewItems.Cast<SBusComponent>().Select(elem => new SBusStrandRowViewModel(elem, this)))
                    {
                        // New rows are inserted at the change's starting index. An empty list
                        // simply takes the row, and a row whose index lies beyond the current
                        // count is not added.
                        if (ComponentsRows.Count == 0)
                        {
                            ComponentsRows.Add(row);
                        }
                        else if (ComponentsRows.Count >= e.NewStartingIndex)
                        {
                            ComponentsRows.Insert(e.NewStartingIndex, row);
                        }
                    }
                }

                if (e.OldItems != null)
                {
                    // Removed components are matched to rows by reference, and only components
                    // whose StrandNumber equals this strand's Number are considered; a row already
                    // removed by RemoveSystemComponent is simply not found.
                    foreach (var component in e.OldItems.Cast<SBusComponent>().Where(c => c.StrandNumber == Number))
                    {
                        var row = ComponentsRows.FirstOrDefault(el => ReferenceEquals(el.Component, component));
                        if (row != null)
                        {
                            ComponentsRows.Remove(row);
                        }
                    }
                }
                UpdateCalculations();
            }
        }

        /// <summary>
        /// Walks the rows in display order: a parent row increments the parent count and resets the
        /// child count, and a child row increments the child count. Rows parent, child, child,
        /// parent get 1, 1.1, 1.2 and 2.
        /// </summary>
        private void RefreshNumbers()
        {
            var parent = 0;
            var children = 0;
            foreach (var row in ComponentsRows)
            {
                if (row.Component.Parent != null)
                {
                    children++;
                }
                else
                {
                    children = 0;
                    parent++;
                }
                row.NumberOfRow = parent + 0.1 * children;
            }
        }

        /// <summary>
        /// The first pass walks the rows from the highest NumberOfRow down and stores a running
        /// total, so each row holds its own consumption plus that of every row after it; rows 1
        /// (10), 1.1 (2) and 2 (5) get 17, 7 and 5. The second pass, in the same order, subtracts
        /// the total of the last IsInteger row seen from each row where IsInteger is false. If
        /// IsInteger accepts only 1 and 2, row 1.1 ends at 2.
        /// </summary>
        private void CalculatePowersAtBeginning()
        {
            if (ComponentsRows.Count > 0)
            {
                var sum = 0d;
                foreach (var row in ComponentsRows.OrderByDescending(el => el.NumberOfRow))
                {
                    sum += row.Component.PowerConsumption;
                    row.BeginingPowerConsumption = sum;
                }

                var lastSum = 0d;
                foreach (var row in ComponentsRows.OrderByDescending(el => el.NumberOfRow))
                {
                    if (IsInteger(row))
                    {
                        lastSum = row.BeginingPowerConsumption;
                    }
                    else
                    {
                        row.BeginingPowerConsumption -= lastSum;
                    }
                }
            }
        }

        /// <summary>
        /// Each row's voltage is computed from its own component, the bus type and the strand's
        /// first component.
        /// </summary>
        private void CalculateVoltages()
        {
            if (ComponentsRows.Count > 0)
            {
                var first = ComponentsRows.First().Component;
                foreach (var row in ComponentsRows)
                {
                    row.Component.VoltageOnComponent = SBusVoltageCalculator.GetVoltageOnComponent(row.Component, _manager.StrandsViewModel.Type, first);
                }
            }
        }

        /// <summary>
        /// Each component first gets its own drop from SBusVoltageCalculator, and then the rows are
        /// walked in ascending NumberOfRow order. Rows where IsInteger is false add the previous
        /// row's accumulated drop, and IsInteger rows add the last IsInteger row's drop. With own
        /// drops 0.5, 0.2 and 0.3 for rows 1, 1.1 and 2, and IsInteger accepting 1 and 2, the
        /// results are 0.5, 0.7 and 0.8.
        /// </summary>
        private void UpdateVoltageDrops()
        {
            if (ComponentsRows.Count > 0)
            {
                foreach (var component in ComponentsRows)
                {
                    component.Component.VoltageDrop = SBusVoltageCalculator.GetVoltageDrop(component.Component);
                }

                var voltageDrop = 0d;
                var lastIntegerVoltageDrop = 0d;
                foreach (var row in ComponentsRows.OrderBy(el => el.NumberOfRow))
                {
                    if (!IsInteger(row))
                    {
                        row.Component.VoltageDrop += voltageDrop;
                    }
                    else
                    {
                        row.Component.VoltageDrop += lastIntegerVoltageDrop;
                    }
                    voltageDrop = row.Component.VoltageDrop;
                    if (IsInteger(row))
                    {
                        lastIntegerVoltageDrop = row.Component.VoltageDrop;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one strand block: a localized title line such as '2. Strand', then the header row
        /// and one record per row as laid out by SBusStrandRowMappingMap, then an empty record that
        /// ImportFromCsv treats as the end of the block. The delimiter is ';' and values use the
        /// current culture.
        /// </summary>
        public void ExportToCsv(StreamWriter streamWriter)
        {
            var writer = new CsvWriter(streamWriter,
                new CsvConfiguration(CultureInfo.CurrentCulture)
                {
                    Delimiter = ";",
                    Encoding = Encoding.UTF8
                });
            writer.Context.RegisterClassMap<SBusStrandRowMappingMap>();
            writer.WriteField(string.Format("{0}. {1}", Number, LocalizableStrings.Localized("Strand")));
            writer.NextRecord();
            writer.WriteRecords(ComponentsRows);
            writer.NextRecord();
        }

        /// <summary>
        /// Expects the reader to sit just after the strand title line, where SBusStrandsViewModel
        /// leaves it. The first read skips the column header row, and reading stops at the first
        /// empty line or at the end of the stream.
        /// </summary>
        public void ImportFromCsv(StreamReader streamReader)
        {
            streamReader.ReadLine();
            string lineContent;
            SBusComponent lastParent = null;
            while ((lineContent = streamReader.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(lineContent))
                {
                    break;
                }
                // Fields are taken by the map's column indexes: the row number from 0, the name
                // from 2 and the calculated values from 3 to 6; double.Parse uses the current
                // culture.
                var line = lineContent.Split(';');
                var name = line[2];
                var number = double.Parse(line[1]);
                var powerConsumption = double.Parse(line[3]);
                var beginningPowerConsumption = double.Parse(line[4]);
                var voltageDrop = double.Parse(line[5]);
                var voltageComponent = double.Parse(line[6]);

                var newComponent = new SBusComponent(name, number, powerConsumption, beginningPowerConsumption, voltageDrop, voltageComponent);
                UpdateComponentParent(ref lastParent, newComponent, line[0]);
                // Components go to the manager with index -1. Their rows appear only through
                // Components_CollectionChanged, which is why the caller selects this strand first.
                _manager.AddComponent(newComponent, -1);
            }
        }
        /// <summary>
        /// A whole number in the first column, such as '3', marks a parent and becomes lastParent.
        /// Anything else, such as '3.1', makes the component a child of the most recent parent, or
        /// sets Parent to null if no parent has been read yet.
        /// </summary>
        private void UpdateComponentParent(ref SBusComponent lastParent, SBusComponent component, string number)
        {
            int intNumber;
            if (int.TryParse(number, out intNumber))
            {
                lastParent = component;
            }
            else
            {
                component.Parent = lastParent;
            }
        }

        /// <summary>
        /// Defines the CSV column order and the localized headers; NumberOfRow and the calculated
        /// values pass through converters before they are written.
        /// </summary>
        internal sealed class SBusStrandRowMappingMap : ClassMap<SBusStrandRowViewModel>
        {
            public SBusStrandRowMappingMap()
            {
                Map(m => m.NumberOfRow).TypeConverter<CommaToSplitterCsvConverter>().Name(LocalizableStrings.Localized("NumberShortcut")).Index(0);
                Map(m => m.CableLength).Name(LocalizableStrings.Localized("CableLengthWithUnits")).Index(1);
                Map(m => m.Name).Name(LocalizableStrings.Localized("SystemComponent")).Index(2);
                Map(m => m.PowerConsumption).TypeConverter<RoundCsvConverter>().Name(LocalizableStrings.Localized("PowerConsumptionWithUnits")).Index(3);
                Map(m => m.BeginingPowerConsumption).TypeConverter<RoundCsvConverter>().Name(LocalizableStrings.Localized("PowerBeginningConsumptionWithUnits")).Index(4);
                Map(m => m.VoltageDrop).TypeConverter<RoundCsvConverter>().Name(LocalizableStrings.Localized("VoltageDropWithUnits")).Index(5);
                Map(m => m.VoltageOnComponent).TypeConverter<RoundCsvConverter>().Name(LocalizableStrings.Localized("VoltageOnComponentsWithUnits")).Index(6);
            }
        }
    }
}
