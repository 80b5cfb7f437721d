namespace Welsaria.Omega.Core.Library.Products
{
    /// <summary>
    /// The bus or medium of a product. TP is the twisted-pair bus (also named Cyteza), IP its IP
    /// medium, Ipx the panel actuators.
    /// </summary>
    public enum BusType
    {
        None,
        TP,
        IP,
        Ipx,
        CommonProtocol,
        Zigbee,
        Wireless,
        Hybrid,
        Modbus,
        ModbusSerial,
        Bacnet,
        AddOn,
        Power,
        Service,
        Cyteza = TP,
        CYTEZA = TP,
        Tp = TP,
        TP1 = TP,
    }
}
