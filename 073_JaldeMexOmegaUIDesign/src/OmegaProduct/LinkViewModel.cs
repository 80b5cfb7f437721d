/*
 * Holds the screen state of one core Link: the channel view models in it, whether it passes the
 * business-category filter, its multi-floor node name and its map position, which it saves through
 * LinkDesigner. Changes to the member collection are passed on to bindings, and a change of
 * IsSelected is passed on to the members, so selecting a link selects every channel in it. Two
 * dialog providers open the group-address windows. The manage window belongs to each instance and
 * can be handed over with SwitchWindowFrom. The provider for the project-wide editor is registered
 * once per view type and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Design.Controls.Group_Address;
using JaldeMex.Omega.UI.Design.Controls.GroupAddressesEditor;
using JaldeMex.Omega.UI.Design.Resources;

namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    public class LinkViewModel : SelectableItem
    {

        /// <summary>
        /// Counts the instances built in the process. Each new link takes the current value and
        /// then increments it, so the ids run 0, 1, 2 in order of creation.
        /// </summary>
        private static int _instanceId = 0;
        public int InstanceId { get; set; }

        private readonly ObservableCollection<ChannelViewModel> members;
        public ObservableCollection<ChannelViewModel> Members { get { return members; } }

        /// <summary>
        /// True when linkHelper reports more than one distinct floor domain among the members. An
        /// empty link, or one whose members all share a domain, gives false.
        /// </summary>
        public bool IsMultifloorLink { get { return (Members.Select(linkHelper.GetFloorDomain).Distinct().Count() > 1); } }

        public string MembersString 
        {
            get
            {
                // Each member's text is followed by a newline, the last one included, so members A
                // and B give "A\nB\n".
                StringBuilder sb = new StringBuilder();
                foreach (ChannelViewModel member in members)
                {
                    sb.Append(member.ToString());
                    sb.Append("\n");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The Core Link Instance linked with this UI Link Instance
        /// </summary>
        private Link coreLink;
        public Link CoreLink
        {
            get { return coreLink; }
            set
            {
                // A notification is raised only on a real change, and the other setters here
                // follow the same pattern.
                if (this.coreLink != value)
                {
                    this.coreLink = value;
                    base.OnPropertyChanged("CoreLink");
                }
            }
        }
        private bool canShow;
        public bool CanShow
        {
            get { return this.canShow; }
            set
            {
                if (this.canShow != value)
                {
                    this.canShow = value;
                    base.OnPropertyChanged("CanShow");
                }
            }
        }

        private bool isCompatible;

        public bool IsCompatible
        {
            get { return isCompatible; }
            set
            {
                if (isCompatible != value)
                {
                    isCompatible = value;
                    base.OnPropertyChanged("IsCompatible");
                }
            }
        }

        private string multiFloorNodeId;
        public string MultifloorLinkNodeId
        {
            get { return multiFloorNodeId; }
            set
            {
                if (multiFloorNodeId != value)
                {
                    multiFloorNodeId = value;
                    base.OnPropertyChanged("MultifloorLinkNodeId");
                }
            }
        }

        private double opacity;
        public double Opacity
        {
            get { return opacity; }
            set
            {
                if (opacity != value)
                {
                    opacity = value;
                    OnPropertyChanged("Opacity");
                }
            }
        }

        private readonly SingleInstanceDialogProvider _manageGroupAddressWindowProvider;
        private readonly SingleInstanceDialogProvider _editProjectGroupAddressesWindowProvider;
        private ICommand manageGroupAddCommand;
        public ICommand ManageGroupAddCommand
        {
            get { return manageGroupAddCommand ?? (manageGroupAddCommand = new DelegateCommand(ManageGroupAddExecute)); }
        }
        public ICommand EditProjectGroupAddressesCommand { get; }

        private ILinkHelper linkHelper;

        public LinkViewModel(ILinkHelper linkHelper)
        {
            this.linkHelper = linkHelper;
            InstanceId = _instanceId++;
            members = new ObservableCollection<ChannelViewModel>();
            // Any add, remove or reset of members raises IsMultifloorLink again, because that
            // value is computed from the members on every read.
            this.members.CollectionChanged += new NotifyCollectionChangedEventHandler(Members_CollectionChanged);
            canShow = true;

            // The instance listens to its own notifications so that a change of IsSelected is
            // copied to every member.
            PropertyChanged += LinkViewModel_PropertyChanged;
            // This is set through the property after the handler is attached, so the change from
            // null to an empty string raises a notification.
            MultifloorLinkNodeId = "";

            EditProjectGroupAddressesCommand = new DelegateCommand(EditProjectGroupAddressesExecute);

            // The editor provider is looked up by view type. Only the first instance that finds
            // none registers one, so later instances share that provider and the factory bound to
            // that first instance.
            if (!SingleInstanceDialogProvider.TryGetProvider(typeof(GroupAddressesEditorView),
                                                             out _editProjectGroupAddressesWindowProvider))
            {
                _editProjectGroupAddressesWindowProvider = SingleInstanceDialogProvider.RegisterProvider(typeof(GroupAddressesEditorView),
                                                                                                        CreateEditProjectGroupAddressesWindow);
            }

            // Each link gets its own manage-window provider, which SwitchWindowFrom can fill from
            // another link's provider.
            _manageGroupAddressWindowProvider = new SingleInstanceDialogProvider(CreateManageGroupAddressWindow);
        }


        private void Members_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnPropertyChanged("IsMultifloorLink");
        }

        /// <summary>
        /// Filter selected filters
        /// </summary>
        /// <param name="selectedFilters">filters</param>
        /// <returns>true, if its a valid filter</returns>
        public bool FilterLink(IEnumerable<string> selectedFilters)
        {
            bool val = false;

            // All returns true for an empty member list, so a link with no members is treated like
            // one with no category and is shown only under "other".
            bool noBusDeviceCriteria = members.All(m => m.BusinessCat == null);

            if (noBusDeviceCriteria)
            {
                if (selectedFilters.Contains("other"))
                    val = true;

            }
            else
            {
                foreach (ChannelViewModel member in members)
                {
                    // One matching member is enough. For example, members with the categories
                    // "lighting" and null pass the filter {"lighting"}.
                    if (selectedFilters.Cast<string>().Contains(member.BusinessCat))
                        val = true;
                }
            }
            this.CanShow = val;

            // Members are only switched on here. When the filter fails, their CanShow is left as
            // it was.
            if (val)
            {
                foreach (ChannelViewModel member in members)
                {
                    member.CanShow = true;
                }
            }

            return val;
        }

        public void ComputeMultifloorLinkNodeName(Domain building)
        {
            this.MultifloorLinkNodeId = this.linkHelper.ComputeNextMultifloorLinkName(building);
        }

        public void SetMultifloorLinkNodeName(string name)
        {
            this.MultifloorLinkNodeId = name;
        }

        public override void SaveCoordinates(Domain domain = null)
        {
            if (domain != null)
            {
                // The same X and Y are stored either way; the overload that takes a domain is used
                // only when a domain is given.
                LinkDesigner.SetMap(this.coreLink, domain, (this.X), (this.Y), true);
            }
            else
            {
                LinkDesigner.SetMap(this.coreLink, (this.X), (this.Y), true);
            }
        }

        /// <summary>
        /// Check if any of the device behind any of the link member is configured
        /// </summary>
        public bool HasConfiguredDevice()
        {
            bool hasConfiguredDevice = false;
            foreach (ChannelViewModel channelView in this.members)
            {
                // Members without a parent device, or with no device behind it, are skipped rather
                // than counted.
                if (channelView.ParentDevice != null && channelView.ParentDevice.Device != null)
                {
                    // The OR keeps the result true once any device is configured. The loop still
                    // checks every member, and an empty link gives false.
                    hasConfiguredDevice |= BusDeviceDesigner.IsConfigured(channelView.ParentDevice.Device);
                }
            }
            return hasConfiguredDevice;
        }

        /// <summary>
        /// Takes over the group address management window of the model that was previously serving the application
        /// </summary>
        /// <param name="model">The link view model that was previously serving the application</param>
        public void SwitchWindowFrom(LinkViewModel model)
        {
            // UpdateManageGroupAddressContext is passed along so that the content of the adopted
            // dialog can be pointed at this link.
            _manageGroupAddressWindowProvider.AdoptWindow(model._manageGroupAddressWindowProvider,
                                                          UpdateManageGroupAddressContext);
        }

        public override string ToString()
        {
            return string.Format("LinkViewModel[{0}]: #={1} Members=[{2}]", InstanceId, members.Count, MembersString);
        }

        private void LinkViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                foreach (ChannelViewModel member in Members)
                {
                    member.IsSelected = IsSelected;
                }
            }
        }

        #region ManageGroupAddress

        private void ManageGroupAddExecute()
        {
            // The window is registered with ProjectManagerService together with this link only
            // when Show returns true.
            if (_manageGroupAddressWindowProvider.Show())
                ProjectManagerService.AddWindow(_manageGroupAddressWindowProvider.Window, this);
        }

        private ModalDialogWindow CreateManageGroupAddressWindow()
        {
            GroupAddressManagementView groupAddressManagment = new GroupAddressManagementView(this);
            var mainWindowHeight = Application.Current.MainWindow.ActualHeight;
            // The dialog is capped at five sixths of the main window's current height; for
            // example, 900 gives 750.
            groupAddressManagment.MaxHeight = mainWindowHeight - mainWindowHeight / 6;
            return new ModalDialogWindow(groupAddressManagment,
                                         true,
                                         Resources_Design.txtManageGroupAddressTitle,
                                         DialogButtons.OkCancel,
                                         DialogIcon.None,
                                         "",
                                         "",
                                         false,
                                         true,
                                         true)
            {
                ValidationContext = groupAddressManagment.ValidationContext
            };
        }

        private void UpdateManageGroupAddressContext(object context)
        {
            // A context that is not a ModalDialogWindowViewModel, or whose content is not a
            // GroupAddressManagementView, is left untouched.
            ModalDialogWindowViewModel vm = context as ModalDialogWindowViewModel;
            if (vm != null)
            {
                var oldGroupManagementView = vm.Content as GroupAddressManagementView;
                oldGroupManagementView?.ReplaceDataContext(this);
            }
        }

        #endregion

        #region Edit all group addresses

        private void EditProjectGroupAddressesExecute()
        {
            // The provider is shared, so this instance may open a window made by the factory of
            // whichever link registered the provider first.
            if (_editProjectGroupAddressesWindowProvider.Show())
                ProjectManagerService.AddWindow(_editProjectGroupAddressesWindowProvider.Window, this);
        }

        private ModalDialogWindow CreateEditProjectGroupAddressesWindow()
        {
            GroupAddressesEditorView groupAddressManagment = CreateEditProjectGroupAddresses();
            var mainWindowHeight = Application.Current.MainWindow.ActualHeight;
            // The height cap is the same as for the manage window, and the width is held between
            // 1000 and 1600.
            groupAddressManagment.MaxHeight = mainWindowHeight - mainWindowHeight / 6;
            groupAddressManagment.MinWidth = 1000;
            groupAddressManagment.MaxWidth = 1600;
            return new ModalDialogWindow(groupAddressManagment,
                                         true,
                                         Resources_Design.txtEditProjectGroupAddressesTitle,
                                         DialogButtons.OkCancel,
                                         DialogIcon.None,
                                         "",
                                         "",
                                         true,
                                         true,
                                         false);
        }

        private GroupAddressesEditorView CreateEditProjectGroupAddresses()
        {
            // The editor view takes no link, so the window from the shared provider does not
            // depend on which instance created it.
            return new GroupAddressesEditorView() { MinHeight = 400 };
        }

        #endregion
    }
}
