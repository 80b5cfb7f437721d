/*
 * Bus types as filters of GetBusDevices: None takes every bus device, BusCyteza the devices on
 * the installation bus and those behind it (panel actuators with their extension modules, power
 * supplies, service modules, RJ45 devices), any other type the devices of that type.
 */
namespace Welsaria.Omega.Core.Library.Products
{
    public static class BusTypes
    {
        public static bool Includes(this BusType filter, BusType type)
        {
            switch (filter)
            {
                case BusType.None:
                    return true;
                case BusType.BusCyteza:
                    return type == BusType.TP || type == BusType.IP || type == BusType.Ipx || type == BusType.OptimusExtension
                        || type == BusType.Power || type == BusType.Service || type == BusType.Ethernet;
                default:
                    return filter == type;
            }
        }
    }
}
