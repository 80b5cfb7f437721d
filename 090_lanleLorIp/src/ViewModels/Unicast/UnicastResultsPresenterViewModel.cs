using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using lanleLor.Base.Events;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Utils;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Ip.ViewModels.Unicast
{
    /// <summary>
    /// The dialog that shows what writing the unicast tables gave, one message per device; it is
    /// closed by its Cancel (Close) button.
    /// </summary>
    public class UnicastResultsPresenterViewModel : ViewModelBase, ICancellableViewModel
    {
        protected readonly IEventAggregator EventAggregator;

        public UnicastResultsPresenterViewModel(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            CancelButtonCaption = LocalizableStrings.Instance.GetString("Close");
            CancelButtonVisibility = Visibility.Visible;
        }

        public UnicastResultsPresenterViewModel(IEventAggregator eventAggregator, IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> results)
            : this(eventAggregator)
        {
            UnicastLogViewModel.Add(results.Select(r => new MessageWithLevel
            {
                Message = string.Format("UnicastTableAssignmentResult".Localized(), r.Item1.IPAddress, r.Item2),
                MessageLevel = GetMessageLevel(r.Item2)
            }));
        }

        public UnicastLogViewModel UnicastLogViewModel { get; } = new UnicastLogViewModel();

        public ICanCancelController CanCancelController { get; set; }

        public ViewModelBase AdditionalButtons { get; protected set; }

        public string CancelButtonCaption { get; }

        public Visibility CancelButtonVisibility { get; protected set; }

        public void Cancel()
        {
            EventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(null);
        }

        public bool CanCancel() => true;

        protected static MessageLevel GetMessageLevel(SetUnicastAddressesResult result)
        {
            return result == SetUnicastAddressesResult.Success ? MessageLevel.Information : MessageLevel.Error;
        }
    }
}
