/*
 * Holds one gateway channel's state: the groups shown on its tab and the devices not yet in any
 * group. UpdateGroups merges a fresh group list into the existing collection in place, so bound
 * views keep their items, and moves devices back to the pending list when a group is dropped.
 * ClearDevices empties both lists, and busy state is read from the owning gateway view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    public class DaliGatewayChannelViewModel : NotifyPropertyChangedBase
    {
        private ObservableCollection<DaliGroupViewModel> daliGatewayDeviceGroups;
        /// <summary>
        /// Pending devices; any device moved here has its Container pointed at this collection.
        /// </summary>
        private readonly ObservableCollection<DaliDeviceViewModel> devicesToConnect;
        public ObservableCollection<DaliDeviceViewModel> DevicesToConnect => devicesToConnect;
        public ObservableCollection<DaliGroupViewModel> DaliGatewayDeviceGroups
        {
            get => daliGatewayDeviceGroups;
            set
            {
                if (daliGatewayDeviceGroups != value)
                {
                    daliGatewayDeviceGroups = value;
                    OnPropertyChanged(nameof(DaliGatewayDeviceGroups));
                }
            }
        }
        public int Index { get; }
        /// <summary>
        /// Index 2 gives the channel resource text, a space, then 2.
        /// </summary>
        public string Name => $"{Resources.Resources_Panel.txtChannel} {Index}";
        /// <summary>
        /// Read from the parent on every get; this class raises no change notice for it.
        /// </summary>
        public bool IsBusy => parent.IsBusy;
        private readonly DaliGatewayViewModel parent;
        public DaliGatewayChannelViewModel(DaliGatewayViewModel parent, int index)
        {
            this.devicesToConnect = new ObservableCollection<DaliDeviceViewModel>();
            this.daliGatewayDeviceGroups = new ObservableCollection<DaliGroupViewModel>();
            Index = index;
            this.parent = parent;
        }
        internal void UpdateGroups(IEnumerable<DaliGroupViewModel> groups)
        {
            // Adds only groups whose GroupId is new: existing Id 1 and passed Ids 1 and 2 add just
            // group 2. ToList fixes the selection before Add runs, because the filter reads the
            // collection being changed.
            foreach (DaliGroupViewModel group in groups.Where(passedGroup => !DaliGatewayDeviceGroups.Any(existingGroup => existingGroup.GroupId == passedGroup.GroupId)).ToList())
            {
                DaliGatewayDeviceGroups.Add(group);
            }
            // Picks groups in the collection whose GroupId matches no passed group, returns their
            // connected devices to the pending list and removes the group.
            foreach (DaliGroupViewModel group in DaliGatewayDeviceGroups.Where(existingGroup => !groups.Any(passedGroup => passedGroup.GroupId == existingGroup.GroupId)).ToList())
            {
                foreach (DaliDeviceViewModel device in group.DevicesConnected.ToList())
                {
                    DevicesToConnect.Add(device);
                    group.DevicesConnected.Remove(device);
                    device.Container = DevicesToConnect;
                }
                DaliGatewayDeviceGroups.Remove(group);
            }
            // Entries already present take the PowerDevice of the passed group with the same
            // GroupId; entries missing from the input keep theirs.
            foreach (var group in DaliGatewayDeviceGroups)
            {
                DaliGroupViewModel item = groups.FirstOrDefault(x => x.GroupId == group.GroupId);
                if (item != null)
                {
                    group.PowerDevice = item.PowerDevice;
                }
            }
        }
        /// <summary>
        /// Empties the pending list and every group's connected list, so afterwards no device sits
        /// in any of them.
        /// </summary>
        internal void ClearDevices()
        {
            DevicesToConnect.Clear();
            foreach (DaliGroupViewModel group in DaliGatewayDeviceGroups)
            {
                group.DevicesConnected.Clear();
            }
        }
    }
}
