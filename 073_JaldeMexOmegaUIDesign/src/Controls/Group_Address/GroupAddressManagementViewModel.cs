/*
 * Builds the channel list shown by the group-address editor and folds each channel's validity into
 * one ValidatedInfo flag. The constructor reads every group address of the link's installation and
 * keeps the forced ones apart. It then turns the link's members into ChannelItemViewModel items;
 * each item receives this object and is watched through CreateChannelItemViewModel. When any item
 * reports a ValidatedInfo change, the flag is recomputed over all items and raised only if it
 * differs. Unload unloads the items and detaches the handlers, and it has to run before this
 * object is dropped.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Controls.Group_Address
{
	public class GroupAddressManagementViewModel : NotifyPropertyChangedBase
	{
		public List<GroupAddress> InstallationGroupAddresses { get; private set; }
		public List<GroupAddress> ForcedGroupAddresses { get; private set; }
		public Link SelectedLink { get; private set; }

		/// <summary>
		/// Starts true, which matches what All gives for an empty channel list.
		/// </summary>
		private bool validatedInfo = true;
		private ObservableCollection<ChannelItemViewModel> channelsViewModels;

		public GroupAddressManagementViewModel(LinkViewModel linkViewModel)
		{
			var channelsToDisplay = new ObservableCollection<ChannelItemViewModel>();
			SelectedLink = linkViewModel.CoreLink;
			InstallationGroupAddresses = SelectedLink.Installation.GetGroupAddresses(false, false, false, false).ToList();
			ForcedGroupAddresses = InstallationGroupAddresses.FindAll(ga => ga.IsForced);

			// A member whose device has a connected load adds every connected function of that
			// load, which can be several items. A member with a disconnected load adds nothing. A
			// member without a load adds its own function.
			foreach (ChannelViewModel member in linkViewModel.Members)
			{
				if (member.ParentDevice.Load != null)
				{
					if (member.ParentDevice.Load.IsConnected)
					{
						member.ParentDevice.Load.GetConnectedFunctions().ToList().ForEach(f => channelsToDisplay.Add(CreateChannelItemViewModel(f)));
					}
				}
				else
				{
					channelsToDisplay.Add(CreateChannelItemViewModel(member.Function));
				}
			}
			ChannelsViewModels = channelsToDisplay;
			ValidatedInfo = ChannelsViewModels.All(m => m.ValidatedInfo);
		}

		private ChannelItemViewModel CreateChannelItemViewModel(IFunction function)
		{
			var vm = new ChannelItemViewModel(function, this);
			vm.PropertyChanged += ChannelItemViewModel_PropertyChanged;
			return vm;
		}

		public ObservableCollection<ChannelItemViewModel> ChannelsViewModels
		{
			get => channelsViewModels;
			set
			{
				channelsViewModels = value;
				OnPropertyChanged("ChannelsViewModels");
			}
		}

		public bool ValidatedInfo
		{
			get
			{
				return validatedInfo;
			}
			set
			{
				// Equal values raise nothing, so listeners only hear real transitions.
				if (validatedInfo != value)
				{
					validatedInfo = value;
					OnPropertyChanged("ValidatedInfo");
				}
			}
		}

		public void Unload()
		{
			foreach (ChannelItemViewModel item in ChannelsViewModels)
			{
				item.Unload();
				item.PropertyChanged -= ChannelItemViewModel_PropertyChanged;
			}
		}

		private void ChannelItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ValidatedInfo")
			{
				// All is true when there are no channels. For example, with three channels where
				// one is false the result is false, and it turns true only once that last channel
				// turns true.
				ValidatedInfo = ChannelsViewModels.All(m => m.ValidatedInfo);
			}
		}
	}
}
