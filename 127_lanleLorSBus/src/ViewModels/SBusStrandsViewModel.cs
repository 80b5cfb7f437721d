/*
 * Holds the strands for one bus type together with a placeholder strand with Number 0 that creates
 * a new strand when selected. It registers itself as the manager's StrandsViewModel, exposes a
 * component collection and tracks the selected strand, which decides where component additions go.
 * The strand limit depends on the bus type, and a removal unloads the removed strand and renumbers
 * the rest from 1. Export and import walk the strands in number order through each strand's own
 * CSV methods.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.SBus.ViewModels
{
    public class SBusStrandsViewModel : ViewModelBase, ICsvManager
    {
        private readonly IMessageBoxService _messageBoxService;
        private readonly ObservableCollection<SBusStrandViewModel> _strands = new ObservableCollection<SBusStrandViewModel>();
        private readonly ObservableCollection<Model.SBusComponent> _components = new ObservableCollection<Model.SBusComponent>();
        private readonly SBusStrandViewModel _addStrand;
        private SBusStrandViewModel _selectedStrand;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISBusManager _manager;
        private readonly SBusType _type;

        public SBusStrandsViewModel(IMessageBoxService messageBoxService, ISBusManager manager, IEventAggregator eventAggregator, SBusType type, int initialStrandsNumber = 1)
        {
            _messageBoxService = messageBoxService;
            _eventAggregator = eventAggregator;
            _manager = manager;
            _type = type;
            // Registered before any strand is built, because strands read CanAddStrands,
            // SelectedStrand and Type back through manager.StrandsViewModel.
            _manager.StrandsViewModel = this;
            // The placeholder is never put into _strands; Strands appends it at the end.
            _addStrand = new SBusStrandViewModel(messageBoxService, _manager, _eventAggregator, 0);
            for (int i = 0; i < initialStrandsNumber; i++)
            {
                AddStrand(new SBusStrandViewModel(messageBoxService, manager, _eventAggregator, i + 1));
            }
            SelectedStrand = _strands.FirstOrDefault();
            // Subscribed after the initial strands are added, so those additions do not trigger
            // renumbering or unloading.
            _strands.CollectionChanged += StrandsOnCollectionChanged;
        }

        public bool Validate()
        {
            // True when every component name is known to the factory for this bus type, and also
            // true when there are no components.
            return Components.All(component => SBusSystemComponentsFactory.ValidateComponentExistance(component.Name, Type));
        }

        public override void Unload()
        {
            foreach (SBusStrandViewModel strand in _strands)
            {
                strand.ComponentsRows.CollectionChanged -= ComponentsOnCollectionChanged;
                strand.Unload();
            }
            _strands.CollectionChanged -= StrandsOnCollectionChanged;
            _addStrand.Unload();
            base.Unload();
        }

        public void Clear()
        {
            Components.Clear();
            // Strands returns a copy, so removing strands through the manager inside the loop does
            // not disturb the enumeration; the placeholder is skipped.
            foreach (var strand in Strands)
            {
                if (strand.Number != 0)
                {
                    strand.ComponentsRows.Clear();
                    _manager.RemoveStrand(strand);
                }
            }
        }

        /// <summary>
        /// Returns false without adding anything once the type's strand limit is reached, and
        /// ImportFromCsv stops on that result.
        /// </summary>
        public bool AddStrand(SBusStrandViewModel strand)
        {
            if (CanAddStrands)
            {
                strand.ComponentsRows.CollectionChanged += ComponentsOnCollectionChanged;
                _strands.Add(strand);
                return true;
            }
            return false;
        }

        public void RemoveStrand(SBusStrandViewModel strand)
        {
            if (CanRemoveStrands)
            {
                // CanRemoveStrands guarantees at least two strands, so another strand exists to
                // take the selection first. The removal then fires StrandsOnCollectionChanged,
                // which unloads the strand and renumbers the rest.
                SelectedStrand = _strands.First(s => s != strand);
                _strands.Remove(strand);
                strand.ComponentsRows.CollectionChanged -= ComponentsOnCollectionChanged;
                strand.ComponentsRows.Clear();
            }
        }

        private void StrandsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (notifyCollectionChangedEventArgs.OldItems != null)
            {
                foreach (var item in notifyCollectionChangedEventArgs.OldItems)
                {
                    (item as SBusStrandViewModel).Unload();
                }
            }
            OnPropertyChanged("IsVisible");
            OnPropertyChanged("Strands");
            OnPropertyChanged("CanAddMoreComponents");
            RefreshStrandNumbers();
        }

        private void ComponentsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            OnPropertyChanged("Strands");
            OnPropertyChanged("CanAddMoreComponents");
        }

        /// <summary>
        /// Numbers from 1 in list order; removing strand 2 of 3 turns the old strand 3 into 2.
        /// </summary>
        private void RefreshStrandNumbers()
        {
            for (var i = 0; i < _strands.Count; i++)
            {
                _strands[i].Number = i + 1;
            }
        }

        public List<SBusStrandViewModel> Strands
        {
            // Builds a fresh list on each call with the placeholder last, so changes to that list
            // do not affect _strands.
            get { return new List<SBusStrandViewModel>(_strands) { _addStrand }; }
        }

        public SBusType Type
        {
            get { return _type; }
        }

        public ObservableCollection<Model.SBusComponent> Components
        {
            get { return _components; }
        }

        public SBusStrandViewModel SelectedStrand
        {
            get { return _selectedStrand; }
            set
            {
                if (ReferenceEquals(_selectedStrand, value))
                {
                    return;
                }

                if (value == null)
                {
                    return;
                }

                // Selecting the placeholder adds a new strand numbered after the existing ones and
                // selects that strand instead; _selectedStrand points at the placeholder while
                // AddStrand raises its notifications. If no more strands are allowed, the
                // selection stays unchanged.
                if (value.Number == 0)
                {
                    if (CanAddStrands)
                    {
                        var newStrand = new SBusStrandViewModel(_messageBoxService, _manager, _eventAggregator, _strands.Count + 1);
                        _selectedStrand = value;
                        AddStrand(newStrand);
                        _selectedStrand = newStrand;
                        OnPropertyChanged("SelectedStrand");
                        OnPropertyChanged("Strands");
                    }
                }
                else
                {                               
                    _selectedStrand = value;
                    OnPropertyChanged("SelectedStrand");
                    OnPropertyChanged("CanAddMoreComponents");
                }
            }
        }

        public bool CanAddStrands
        {
            get
            {
                if (_type == SBusType.sbus2)
                {
                    return _strands.Count < ConditionConsts.StrandsCountLimit;
                }

                return _strands.Count < ConditionConsts.StrandsCountSBus3Limit;
            }
        }

        public bool CanRemoveStrands
        {
            get { return _strands.Count > 1; }
        }

        public bool CanAddMoreComponents
        {
            get
            {
                if (_type != SBusType.sbus2)
                {
                    // For types other than sbus2, only the top-level rows of the selected strand
                    // count toward the limit and children are free; sbus2 has no limit here.
                    return SelectedStrand.ComponentsRows.Count(c => c.Component.Parent == null) < ConditionConsts.ComponentsCountBus3Limit;
                }

                return true;
            }
        }

        public void ExportToCsv(StreamWriter streamWriter)
        {

            var strands = Strands.Where(strand => strand.Number != 0);
            foreach (var strand in strands)
            {
                strand.ExportToCsv(streamWriter);
            }
        }

        /// <summary>
        /// Scans for title lines in sequence, '1. ', then '2. ' and so on, and skips lines without
        /// the expected prefix. An existing strand with that number is reused, or a new one is
        /// created. It is then selected so its handler accepts the new components, and it reads its
        /// own rows up to the block's empty line.
        /// </summary>
        public void ImportFromCsv(StreamReader streamReader)
        {
            var strandNumber = 1;
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                if (line.StartsWith(strandNumber + ". "))
                {
                    var strand = _manager.StrandsViewModel.Strands.FirstOrDefault(s => s.Number == strandNumber);
                    if (strand == null)
                    {
                        strand = new SBusStrandViewModel(_messageBoxService, _manager, _eventAggregator, strandNumber);
                        // Import ends when the strand limit rejects another strand.
                        if (!_manager.StrandsViewModel.AddStrand(strand))
                        {
                            break;
                        }
                    }
                    _manager.StrandsViewModel.SelectedStrand = strand;
                    strand.ImportFromCsv(streamReader);
                    strandNumber++;
                }
            }
        }
    }
}
