using System.Collections.Generic;
using System.Linq;
using lanleLor.Base.Events;
using lanleLor.Base.ViewModels;
using lanleLor.SBus.Model;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// Dialog (shown through the busy indicator) that adds a component, adds a child to a component,
    /// or edits a component: the user picks the kind, its power groups and the cable length.
    /// </summary>
    public class SBusNewComponentViewModel : ViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ISBusManager _manager;
        private readonly SBusComponent _component;
        private readonly SBusComponent _parent;
        private SBusSystemComponentViewModel _selectedSystemComponent;
        private double _cableLength = 1;

        public SBusNewComponentViewModel(IEventAggregator eventAggregator, ISBusManager manager, SBusComponent component, SBusComponent parent)
        {
            _eventAggregator = eventAggregator;
            _manager = manager;
            _component = component;
            _parent = parent;
            var type = manager.StrandsViewModel.Type;
            SystemComponents = manager.SystemComponents.Where(c => c.Type == type).ToList();
            if (component != null)
            {
                _cableLength = component.CableLength;
                SelectedSystemComponent = SystemComponents.FirstOrDefault(c => c.Caption == component.Name);
            }
            else
            {
                SelectedSystemComponent = SystemComponents.FirstOrDefault();
            }
        }

        public IList<SBusSystemComponentViewModel> SystemComponents { get; }

        public SBusSystemComponentViewModel SelectedSystemComponent
        {
            get { return _selectedSystemComponent; }
            set
            {
                if (ReferenceEquals(_selectedSystemComponent, value))
                {
                    return;
                }
                _selectedSystemComponent = value;
                if (value != null)
                {
                    foreach (var group in value.Groups)
                    {
                        group.InitSelection();
                    }
                }
                OnPropertyChanged("SelectedSystemComponent");
                OnPropertyChanged("PowerConsumption");
            }
        }

        public double CableLength
        {
            get { return _cableLength; }
            set
            {
                _cableLength = value;
                OnPropertyChanged("CableLength");
            }
        }

        public double PowerConsumption
        {
            get { return SelectedSystemComponent?.PowerConsumption ?? 0; }
        }

        public void Confirm()
        {
            if (SelectedSystemComponent == null)
            {
                return;
            }
            if (_component != null)
            {
                _component.Name = SelectedSystemComponent.Caption;
                _component.CableLength = CableLength;
                _component.PowerConsumption = PowerConsumption;
                _manager.UpdateComponent(_component);
            }
            else
            {
                var component = new SBusComponent { Name = SelectedSystemComponent.Caption, CableLength = CableLength, PowerConsumption = PowerConsumption, Parent = _parent };
                _manager.AddComponent(component, _parent == null ? -1 : IndexAfterChildrenOf(_parent));
            }
            Close();
        }

        public void Close()
        {
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(null);
        }

        private int IndexAfterChildrenOf(SBusComponent parent)
        {
            var index = _manager.Components.IndexOf(parent) + 1;
            while (index < _manager.Components.Count && ReferenceEquals(_manager.Components[index].Parent, parent))
            {
                index++;
            }
            return index;
        }
    }
}
