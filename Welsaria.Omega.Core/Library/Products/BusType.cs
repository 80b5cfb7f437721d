namespace Welsaria.Omega.Core.Library.Products
{
    public enum BusType
    {
        None,
        Cyteza,
        CommonProtocol,
        Zigbee,
        Modbus,
        ModbusSerial,
        CYTEZA = Cyteza,
    }
}
