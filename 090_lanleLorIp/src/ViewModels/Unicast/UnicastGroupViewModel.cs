using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Helpers;
using lanleLor.Ip.IPRS30;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Ip.ViewModels.Unicast
{
    /// <summary>
    /// One unicast group on the unicast groups screen: its name (with its colour and warnings), a row
    /// per member, and commands to add an address, correct the members' tables and dissolve the group.
    /// </summary>
    public class UnicastGroupViewModel : ViewModelBase
    {
        private readonly IUnicastGroupManager _unicastGroupManager;
        private readonly IEventAggregator _eventAggregator;

        public UnicastGroupViewModel(UnicastGroup unicastGroup, IUnicastGroupManager unicastGroupManager, IEventAggregator eventAggregator,
            IUnicastGroupNameToColorMapper unicastGroupNameToColorMapper, IDispatcherService dispatcherService)
        {
            UnicastGroup = unicastGroup;
            _unicastGroupManager = unicastGroupManager;
            _eventAggregator = eventAggregator;
            Name = new UnicastGroupNameViewModel(unicastGroup, unicastGroupNameToColorMapper, dispatcherService) { Name = unicastGroup.Name };
            unicastGroup.UnicastGroupUpdated += (sender, args) => dispatcherService.Invoke(RefreshItems);
            RefreshItems();
            AddAddressCommand = new DelegateBasedCommand(() => Items.Add(new UnicastGroupItemTemplateViewModel(this, _unicastGroupManager, UnicastGroup, _eventAggregator)));
            AutocorrectCommand = new DelegateBasedCommand(() => Publish(new UnicastResultsPresenterViewModel(_eventAggregator, _unicastGroupManager.Autocorrect(UnicastGroup, true))));
            RemoveCommand = new DelegateBasedCommand(() => Publish(new UnicastResultsPresenterViewModel(_eventAggregator, _unicastGroupManager.RemoveUnicastDevicesFromGroup(UnicastGroup.Devices.ToArray()))));
        }

        public UnicastGroup UnicastGroup { get; }

        public UnicastGroupNameViewModel Name { get; }

        public ObservableCollection<UnicastGroupItemViewModel> Items { get; } = new ObservableCollection<UnicastGroupItemViewModel>();

        public ICommand AddAddressCommand { get; }
        public ICommand AutocorrectCommand { get; }
        public ICommand RemoveCommand { get; }

        private void RefreshItems()
        {
            var templates = Items.OfType<UnicastGroupItemTemplateViewModel>().ToList();
            Items.Clear();
            foreach (var device in UnicastGroup.Devices)
                Items.Add(new UnicastGroupItemViewModel(device));
            foreach (var template in templates)
                Items.Add(template);
        }

        private void Publish(ViewModelBase dialog)
        {
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(dialog);
        }
    }
}
