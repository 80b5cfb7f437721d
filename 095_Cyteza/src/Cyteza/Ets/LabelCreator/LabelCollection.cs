/*
 * Flattens a selection of project nodes into a list of Label objects, one per device reached, all
 * sharing one image path. Each public constructor takes one kind of node sequence and walks it
 * down to devices through the private CollectDevices overloads. Areas, lines, trades and building
 * parts yield their devices directly. Group ranges and group addresses go through their
 * associations to each association's device. Devices are not deduplicated, so a device reached
 * along several paths appears several times. Sort reorders the list in place by individual address
 * text.
 */
using System;
using System.Collections.Generic;
using Cyteza.Ets.UI;

namespace Cyteza.Ets.LabelCreator
{
    public class LabelCollection : List<Label>
    {
        /// <summary>
        /// Set once by the private constructor and passed to every Label created here.
        /// </summary>
        private string _imagePath;

        /// <summary>
        /// Every public constructor chains here first, so _imagePath is set before any label is
        /// added.
        /// </summary>
        private LabelCollection(string imagePath)
        {
            _imagePath = imagePath;
        }

        public LabelCollection(IEnumerable<ITradeCollection> tradesRoot, string imagePath)
            : this(imagePath)
        {
            foreach (ITradeCollection tradesRootChild in tradesRoot)
            {
                CollectDevices(tradesRootChild.DevicesInTrades);
            }
        }

        public LabelCollection(IEnumerable<ITrade> trades, string imagePath)
            : this(imagePath)
        {
            foreach (ITrade tradesRootChild in trades)
            {
                CollectDevices(tradesRootChild.Devices);
            }
        }

        public LabelCollection(IEnumerable<IBuildingPartCollection> buildingsRoot, string imagePath)
            : this(imagePath)
        {
            foreach (IBuildingPartCollection buildingsRootChild in buildingsRoot)
            {
                CollectDevices(buildingsRootChild.DevicesInBuildingParts);
            }
        }

        public LabelCollection(IEnumerable<IBuildingPart> buildingParts, string imagePath)
            : this(imagePath)
        {
            foreach (IBuildingPart buildingsRootChild in buildingParts)
            {
                CollectDevices(buildingsRootChild.DevicesInBuildingPart);
            }
        }

        /// <summary>
        /// Each IDeviceCollection goes to the overload that enumerates it as devices.
        /// </summary>
        public LabelCollection(IEnumerable<IDeviceCollection> deviceRoot, string imagePath)
            : this(imagePath)
        {
            foreach (IDeviceCollection deviceRootChild in deviceRoot)
            {
                CollectDevices(deviceRootChild);
            }
        }

        /// <summary>
        /// Takes devices directly, without any intermediate node.
        /// </summary>
        public LabelCollection(IEnumerable<IDevice> devices, string imagePath)
            : this(imagePath)
        {
            CollectDevices(devices);
        }

        public LabelCollection(IEnumerable<IGroupAddress> gorupAddresses, string imagePath)
            : this(imagePath)
        {
            // Each group address reaches its devices only through its associations.
            foreach (IGroupAddress gorupAddress in gorupAddresses)
            {
                CollectDevices(gorupAddress.Associations);
            }
        }

        public LabelCollection(IEnumerable<IGroupRangeCollection> groupRangesRoot, string imagePath)
            : this(imagePath)
        {
            foreach (IGroupRangeCollection groupRangesRootChild in groupRangesRoot)
            {
                // Each IGroupRangeCollection is enumerated as IGroupRange items, and each range is
                // expanded through its group addresses.
                foreach (IGroupRange groupRangesRootChildChild in groupRangesRootChild)
                {
                    CollectDevices(groupRangesRootChildChild);
                }
            }
        }

        public LabelCollection(IEnumerable<IGroupRange> groupRanges, string imagePath)
            : this(imagePath)
        {
            foreach (IGroupRange groupRange in groupRanges)
            {
                CollectDevices(groupRange);
            }
        }

        public LabelCollection(IEnumerable<IAreaCollection> topology, string imagePath)
            : this(imagePath)
        {
            // Each area collection is expanded through its DevicesInAreas.
            foreach (IAreaCollection areaCollection in topology)
            {
                CollectDevices(areaCollection);
            }
        }

        public LabelCollection(IEnumerable<IArea> areas, string imagePath)
            : this(imagePath)
        {
            foreach (IArea area in areas)
            {
                CollectDevices(area.DevicesInArea);
            }
        } 

        public LabelCollection(IEnumerable<ILine> lines, string imagePath)
            : this(imagePath)
        {
            foreach (ILine line in lines)
            {
                CollectDevices(line.Devices);
            }
        }

        public LabelCollection(IEnumerable<IAssociation> associations, string imagePath)
            : this(imagePath)
        {
            // One label per association, from the association's device.
            foreach (IAssociation sssociation in associations)
            {
                CollectDevices(sssociation);
            }
        }

        /// <summary>
        /// Sorts the addresses with the default string comparison, then rebuilds the list by
        /// taking, for each address, the first label carrying it. Comparison is by text, so
        /// "1.1.10" comes before "1.1.2". With duplicate addresses, each slot gets that first
        /// match. For example, A("1.1.2"), B("1.1.1") and C("1.1.1") become B, B, A, keeping the
        /// count but not C. The inner scan makes the work quadratic in the list size.
        /// </summary>
        public void Sort()
        {
            // Capacity only presizes the temporary lists.
            var sortedAddresses = new List<string>(this.Capacity);
            foreach (Label label in this)
            {
                sortedAddresses.Add(label.IndividualAddress);
            }
            sortedAddresses.Sort();

            var sortedLabels = new List<Label>(this.Capacity);
            foreach (string address in sortedAddresses)
            {
                foreach (Label label in this)
                {
                    if (label.IndividualAddress == address)
                    {
                        sortedLabels.Add(label);
                        break;
                    }
                }
            }

            // Clear followed by AddRange replaces the contents in place, so existing references to
            // this collection see the new order.
            this.Clear();
            this.AddRange(sortedLabels);
        }

        private void CollectDevices(IAreaCollection areaCollection)
        {
            CollectDevices(areaCollection.DevicesInAreas);
        }

        /// <summary>
        /// Enumerates the collection and creates one label per device with the shared image path.
        /// </summary>
        private void CollectDevices(IDeviceCollection devices)
        {
            foreach (IDevice device in devices)
            {
                Add(new Label(device, _imagePath));
            }
        }

        private void CollectDevices(IEnumerable<IDevice> devices)
        {
            foreach (IDevice device in devices)
            {
                Add(new Label(device, _imagePath));
            }
        }

        private void CollectDevices(IAssociationCollection associations)
        {
            foreach (IAssociation association in associations)
            {
                CollectDevices(association);
            }
        }

        /// <summary>
        /// A device linked by several associations gets one label for each association.
        /// </summary>
        private void CollectDevices(IAssociation association)
        {
            Add(new Label(association.DeviceObject.Device, _imagePath));
        }

        private void CollectDevices(IGroupRange groupRange)
        {
            // Group range to group addresses to associations to devices is the whole chain for
            // group-based selections.
            CollectDevices(groupRange.GroupAddressesInRange);
        }

        private void CollectDevices(IGroupAddressCollection groupAddresses)
        {
            foreach (IGroupAddress groupAddress in groupAddresses)
            {
                CollectDevices(groupAddress);
            }
        }

        private void CollectDevices(IGroupAddress groupAddress)
        {
            CollectDevices(groupAddress.Associations);
        }
    }
}
