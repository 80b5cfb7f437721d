/*
 * Drives the step where the user names a new unicast group for a set of devices. The constructor
 * logs rule-check results for the selected devices. Each edit of UnicastGroupName rechecks the
 * proposed name, replaces its name-error messages in the log, and enables creation only when the
 * log holds no error and the name is non-empty. Clicking create passes the devices and name to the
 * group manager and logs one localized line per device result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Base.Events;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils;
using Microsoft.Practices.Prism.Events;
using MessageWithLevel = lanleLor.Utils.MessageWithLevel;

namespace lanleLor.Ip.ViewModels.Unicast
{
    public class SelectUnicastGroupNameViewModel : UnicastResultsPresenterViewModel
    {
        /// <summary>
        /// Same instance as AdditionalButtons; the name setter uses this typed reference to set
        /// CanAcceptUnicastGroupName.
        /// </summary>
        private readonly SelectUnicatGroupNameAdditionalButtonsViewModel _buttonsViewModel;
        private readonly IUnicastGroupManager _unicastGroupManager;
        private readonly IEnumerable<IUnicastDevice> _unicastDevices;
        /// <summary>
        /// Starts as Visibility.Visible, the enum's zero value, until the create action collapses
        /// it.
        /// </summary>
        private Visibility _warningViewModelVisibility;
        private string _unicastGroupName;
        private Visibility _setUnicastResultsVisibility = Visibility.Collapsed;

        public SelectUnicastGroupNameViewModel(IEventAggregator eventAggregator, IEnumerable<IUnicastDevice> unicastDevices, IUnicastGroupManager unicastGroupManager) : base(eventAggregator)
        {
            _unicastDevices = unicastDevices;
            _unicastGroupManager = unicastGroupManager;
            CancelButtonVisibility = Visibility.Collapsed;
            AdditionalButtons = _buttonsViewModel = new SelectUnicatGroupNameAdditionalButtonsViewModel(
                actionOnClick: () =>
                {
                    // The warning area is swapped for the results area before the group is
                    // created.
                    SetUnicastResultsVisibility = Visibility.Visible;
                    WarningViewModelVisibility = Visibility.Collapsed;
                    // Each result is a pair: Item1 is a device whose IPAddress is printed, and
                    // Item2 is an outcome that is printed and also mapped to a message level by
                    // GetMessageLevel.
                    var results = _unicastGroupManager.CreateUnicastGroup(_unicastDevices, UnicastGroupName);
                    UnicastLogViewModel.Add(results.Select(ur => new MessageWithLevel {
                        Message = string.Format(("UnicastTableAssignmentResult").Localized(), ur.Item1.IPAddress, ur.Item2),
                        MessageLevel = GetMessageLevel(ur.Item2)}));

                },
                actionOnDone: () => { EventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(null); },
                actionOnCancel: () => { EventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(null); });
            // Only devices with IsSelected set are rule-checked at construction.
            UnicastLogViewModel.Add(_unicastGroupManager.CheckAllRules(_unicastDevices.Where(d => d.IsSelected)));
        }

        public Visibility SetUnicastResultsVisibility
        {
            get { return _setUnicastResultsVisibility; }
            set
            {
                _setUnicastResultsVisibility = value;
                OnPropertyChanged("SetUnicastResultsVisibility");
            }
        }

        public Visibility WarningViewModelVisibility
        {
            get { return _warningViewModelVisibility; }
            set
            {
                _warningViewModelVisibility = value;
                OnPropertyChanged("WarningViewModelVisibility");
            }
        }

        public string UnicastGroupName
        {
            get { return _unicastGroupName; }
            set
            {
                _unicastGroupName = value;
                OnPropertyChanged("UnicastGroupName");
                var messages = _unicastGroupManager.CheckProposedUnicastGroupName(_unicastDevices, value).ToArray();
                // Old name errors are removed before the new ones are added, so repeated edits do
                // not pile up duplicates; the else branch only clears them.
                if (messages.Any())
                {
                    UnicastLogViewModel.Remove(m => m is RepeatedUnicastGroupNameErrorMessage || m is WhitespacesAreForbiddenErrorMessage);
                    UnicastLogViewModel.Add(messages);
                }
                else
                {
                    UnicastLogViewModel.Remove(m => m is RepeatedUnicastGroupNameErrorMessage || m is WhitespacesAreForbiddenErrorMessage);
                }

                // This runs after the log is updated, so an error from any source, not just the
                // name check, keeps creation disabled. A null or empty name is rejected even when
                // the log has no errors.
                _buttonsViewModel.CanAcceptUnicastGroupName = !UnicastLogViewModel.CheckIfThereAreMessages(MessageLevel.Error) && !string.IsNullOrEmpty(value);
            }
        }
    }
}
