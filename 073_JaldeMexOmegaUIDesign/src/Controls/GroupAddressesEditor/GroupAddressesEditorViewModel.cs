/*
 * Backs a grid of the installation's group addresses. The editor view model loads each address
 * with its display name from the report helper and wraps it in a GroupAddressViewModel. Three
 * commands force supervision addresses, reset forced ones or delete all addresses, and each acts
 * only after the user answers Yes in a confirmation dialog. Force and reset first change the
 * installation through InstallationDesigner and then set the flag on both the row and its model
 * object, while delete rebuilds the whole list. A user's edit to one row's IsForced reaches the
 * model only through EndEdit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.UI.Design.Bom.Report;
using JaldeMex.Omega.UI.Design.Resources;

namespace JaldeMex.Omega.UI.Design.Controls.GroupAddressesEditor
{
    public class GroupAddressesEditorViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Keyed by the raw address value. GetAddresses reads it with the indexer, so every address
        /// returned by the installation must have an entry here.
        /// </summary>
        private readonly IDictionary<int, string> addressNames;
        private IReportCreatorHelper reportCreatorHelper;

        public GroupAddressesEditorViewModel()
        {
            reportCreatorHelper = DIHelper.GetRequiredService<IReportCreatorHelper>() as IReportCreatorHelper;
            // The name table is built before the rows because GetAddresses looks up every row's
            // name in it.
            this.addressNames = this.reportCreatorHelper.GetGroupAddressNames(Welsaria.Omega.Core.Design.InstallationDesigner.GetInstallation());
            this.GroupAddresses = new ObservableCollection<GroupAddressViewModel>(GetAddresses());
            ForceSupervisionGroupAddressesCommand = new DelegateCommand(ForceSupervisionGroupAddresses);
            ResetForcedGroupAddressesCommand = new DelegateCommand(ResetForcedGroupAddresses);
            DeleteAllGroupAddressesCommand = new DelegateCommand(DeleteAllGroupAddresses);
        }

        public ObservableCollection<GroupAddressViewModel> GroupAddresses { get; }
        public ICommand ForceSupervisionGroupAddressesCommand { get; }
        public ICommand ResetForcedGroupAddressesCommand { get; }
        public ICommand DeleteAllGroupAddressesCommand { get; }

        private IEnumerable<GroupAddressViewModel> GetAddresses()
        {
            // Shared by all rows of one load, so each domain's short path is computed once per
            // domain id and not once per address; ten addresses on devices of one domain build
            // that path once.
            var domainNames = new Dictionary<int, string>();

            // The Select is lazy, so rows are built only when the caller enumerates the result, as
            // the ObservableCollection constructor and the delete loop do.
            return Welsaria.Omega.Core.Design.InstallationDesigner.GetInstallation()
                .GetGroupAddresses(false, true, true)
                .Select(ga => new GroupAddressViewModel(ga, this.addressNames[ga.Address], domainNames));
        }

        private void ForceSupervisionGroupAddresses()
        {
            ConfirmAndExecute(
                Resources_Design.txtForceSupervisionAddressesConfirmation,
                Resources_Design.txtForceSupervisionAddresses,
                () =>
                {
                    // The installation is changed first. The loop then sets the flag on both the
                    // row, which notifies the view, and the model object, so a later EndEdit sees
                    // no difference and does not call LinkDesigner again.
                    Welsaria.Omega.Core.Design.InstallationDesigner.ForceSupervisionGroupAddresses();

                    foreach (var address in GroupAddresses.Where(c => c.IsSupervision))
                    {
                        address.IsForced = true;
                        address.GroupAddress.IsForced = true;
                    }
                });
        }

        private void ResetForcedGroupAddresses()
        {
            ConfirmAndExecute(
                Resources_Design.txtResetForcedAddressesConfirmation,
                Resources_Design.txtResetForcedAddresses,
                () =>
                {
                    Welsaria.Omega.Core.Design.InstallationDesigner.ResetForcedGroupAddresses();

                    // Only rows already forced are changed. Both flags go to false for the same
                    // reason as in the force command, so EndEdit finds nothing to push.
                    foreach (var address in GroupAddresses.Where(c => c.IsForced))
                    {
                        address.IsForced = false;
                        address.GroupAddress.IsForced = false;
                    }
                });
        }

        private void DeleteAllGroupAddresses()
        {
            ConfirmAndExecute(
                Resources_Design.txtDeleteAllAddressesConfirmation,
                Resources_Design.txtDeletedAllAddresses,
                () =>
                {
                    Welsaria.Omega.Core.Design.InstallationDesigner.DeleteAllGroupAddresses(Welsaria.Omega.Core.Design.InstallationDesigner.GetInstallation());
                    // Clear and Add refill the collection instance the view is bound to, because
                    // GroupAddresses has no setter and cannot be replaced.
                    this.GroupAddresses.Clear();
                    foreach (var address in GetAddresses())
                    {
                        this.GroupAddresses.Add(address);
                    }
                });
        }

        /// <summary>
        /// Runs action only when the dialog service resolves and the answer is Yes; any other
        /// answer leaves the installation unchanged.
        /// </summary>
        private static void ConfirmAndExecute(string message, string title, Action action)
        {
            if (DIHelper.GetRequiredService<IDialogService>() is IDialogService dialogService && dialogService.ShowDialog(message, title: title, dialogButtons: DialogServiceButtons.Yes_No, dialogIcon: DialogServiceIcon.Question) == UserInputResult.Yes)
            {
                action();
            }
        }
    }

    /// <summary>
    /// One grid row. Its display text is computed once in the constructor, and the grid edits its
    /// IsForced flag through IEditableObject.
    /// </summary>
    public class GroupAddressViewModel : NotifyPropertyChangedBase, IEditableObject
    {
        private bool isForced;

        public GroupAddressViewModel(Welsaria.Omega.Core.Model.GroupAddress groupAddress, string name, IDictionary<int, string> domainNames)
        {
            this.GroupAddress = groupAddress;
            this.Address = Welsaria.Omega.Core.Design.Strings.GaToString(groupAddress.Address);
            this.AddressName = name;
            // First throws when the channel type has no datapoint with this DatapointId, so every
            // address must point at a datapoint of its own channel type.
            var datapoint = groupAddress.Function.Channel.Type.Datapoints.First(dp => dp.Id == groupAddress.DatapointId);
            // Domain paths are cached in the caller's shared dictionary under the device's
            // DomainId.
            if (!domainNames.TryGetValue(groupAddress.Device.DomainId, out var domainName))
            {
                domainName = groupAddress.Device.Domain.GetShortPath(true, "/");
                domainNames[groupAddress.Device.DomainId] = domainName;
            }

            // Produces text of the form "domain path - device/function - datapoint id (localized
            // datapoint label)".
            this.DatapointName = $"{domainName} - {groupAddress.Device.Name}/{groupAddress.Function.Name} - {datapoint.Id} ({Welsaria.Omega.Core.Library.Catalog.LocalizationManager.Label(datapoint)})";
            // The flags are copied from the model here. EndEdit later compares IsForced with
            // GroupAddress.IsForced to detect a user edit.
            this.IsForced = GroupAddress.IsForced;
            this.IsSupervision = GroupAddress.IsSupervision;
            this.IsConfigured = GroupAddress.IsConfigured;
        }

        public string DatapointName { get; set; }
        public string AddressName { get; set; }
        public string Address { get; set; }
        public bool IsSupervision { get; set; }
        public bool IsConfigured { get; set; }
        public int GroupAddressValue => GroupAddress.Address;

        public Welsaria.Omega.Core.Model.GroupAddress GroupAddress { get; }

        public bool IsForced
        {
            get => this.isForced;
            set
            {
                if (this.isForced != value)
                {
                    this.isForced = value;
                    OnPropertyChanged(nameof(IsForced));
                }
            }
        }

        /// <summary>
        /// Nothing is saved when an edit begins, so CancelEdit has no state to restore.
        /// </summary>
        public void BeginEdit()
        {
        }

        /// <summary>
        /// Called when the grid commits a row edit. LinkDesigner is called only when the row's flag
        /// differs from the model's, so rows changed by the commands above, which set both flags,
        /// trigger nothing here.
        /// </summary>
        public void EndEdit()
        {
            if (this.IsForced != this.GroupAddress.IsForced)
            {
                Welsaria.Omega.Core.Design.LinkDesigner.ForceGroupAddress(this.GroupAddress, this.IsForced);
            }
        }

        public void CancelEdit()
        {
        }
    }
}
