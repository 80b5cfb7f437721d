/*
 * Stand-in for the engineering program's UI object model (Cyteza.Ets.UI, not in the code base): the
 * objects the user selects in the program's views (topology, buildings, trades, group addresses) as
 * the label creator (095) reads them. Interfaces only: the program implements them.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.UI
{
    /// <summary>An object selected in one of the program's views.</summary>
    public interface IUIObject
    {
    }

    public interface IDevice : IUIObject
    {
        string Description { get; }
        /// <summary>The individual address (its text is area.line.device).</summary>
        object IndividualAddress { get; }
        string Manufacturer { get; }
        string Product { get; }
        string ApplicationProgram { get; }
        string Room { get; }
        /// <summary>The device's trade, null when it has none.</summary>
        ITrade Trade { get; }
    }

    public interface IDeviceCollection : IUIObject, IEnumerable<IDevice>
    {
    }

    public interface IArea : IUIObject
    {
        IDeviceCollection DevicesInArea { get; }
    }

    public interface IAreaCollection : IUIObject, IEnumerable<IArea>
    {
        IDeviceCollection DevicesInAreas { get; }
    }

    public interface ILine : IUIObject
    {
        IDeviceCollection Devices { get; }
    }

    public interface IBuildingPart : IUIObject
    {
        IDeviceCollection DevicesInBuildingPart { get; }
    }

    public interface IBuildingPartCollection : IUIObject, IEnumerable<IBuildingPart>
    {
        IDeviceCollection DevicesInBuildingParts { get; }
    }

    public interface ITrade : IUIObject
    {
        IDeviceCollection Devices { get; }
    }

    public interface ITradeCollection : IUIObject, IEnumerable<ITrade>
    {
        IDeviceCollection DevicesInTrades { get; }
    }

    /// <summary>The communication object of a device that an association links to a group address.</summary>
    public interface IDeviceObject : IUIObject
    {
        IDevice Device { get; }
    }

    public interface IAssociation : IUIObject
    {
        IDeviceObject DeviceObject { get; }
    }

    public interface IAssociationCollection : IUIObject, IEnumerable<IAssociation>
    {
    }

    public interface IGroupAddress : IUIObject
    {
        IAssociationCollection Associations { get; }
    }

    public interface IGroupAddressCollection : IUIObject, IEnumerable<IGroupAddress>
    {
    }

    public interface IGroupRange : IUIObject
    {
        IGroupAddressCollection GroupAddressesInRange { get; }
    }

    public interface IGroupRangeCollection : IUIObject, IEnumerable<IGroupRange>
    {
    }
}
