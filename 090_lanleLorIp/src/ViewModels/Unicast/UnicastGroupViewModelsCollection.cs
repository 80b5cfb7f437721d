using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Helpers;
using lanleLor.Ip.IPRS30;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Ip.ViewModels.Unicast
{
    /// <summary>A view model per unicast group the manager knows, kept in step with its list.</summary>
    public class UnicastGroupViewModelsCollection : ObservableCollection<UnicastGroupViewModel>
    {
        private readonly IUnicastGroupManager _unicastGroupManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUnicastGroupNameToColorMapper _unicastGroupNameToColorMapper;
        private readonly IDispatcherService _dispatcherService;

        public UnicastGroupViewModelsCollection(IUnicastGroupManager unicastGroupManager, IEventAggregator eventAggregator,
            IUnicastGroupNameToColorMapper unicastGroupNameToColorMapper, IDispatcherService dispatcherService)
        {
            _unicastGroupManager = unicastGroupManager;
            _eventAggregator = eventAggregator;
            _unicastGroupNameToColorMapper = unicastGroupNameToColorMapper;
            _dispatcherService = dispatcherService;
            _unicastGroupManager.UnicastGroups.CollectionChanged += (sender, args) => _dispatcherService.Invoke(Synchronize);
            Synchronize();
        }

        private void Synchronize()
        {
            foreach (var removed in this.Where(vm => !_unicastGroupManager.UnicastGroups.Contains(vm.UnicastGroup)).ToList())
                Remove(removed);
            foreach (var added in _unicastGroupManager.UnicastGroups.Where(g => this.All(vm => !Equals(vm.UnicastGroup, g))).ToList())
                Add(new UnicastGroupViewModel(added, _unicastGroupManager, _eventAggregator, _unicastGroupNameToColorMapper, _dispatcherService));
        }
    }
}
