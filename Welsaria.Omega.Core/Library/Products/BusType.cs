namespace Welsaria.Omega.Core.Library.Products
{
    /// <summary>
    /// The bus or medium of a product. TP is the twisted-pair bus (also named Cyteza), IP its IP
    /// medium, Ipx the panel actuators. Virtual devices and
    /// wired (bus-less) products have no bus address.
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
        S_MODE = TP,
        Tp = TP,
        TP1 = TP,
        Fieldbus,
        IoT,
        PC,
        Sdo,
        Smi,
        Virtual,
        Wired,
        // The panel screens (059): a filter for the devices on the installation bus and those
        // behind them (see BusTypes.Includes), the extension modules of a panel actuator (on
        // their master's bus), devices wired over RJ45 and the schedulers.
        BusCyteza,
        OptimusExtension,
        Ethernet,
        Scheduler,
        BusOptimus = OptimusExtension,
        Bus = OptimusExtension,
        BusRj45 = Ethernet,
        Actuator = TP,
        Optimus = TP,
        ServiceModule = Service,
        ActuatorPower = Power,
        Link = Power,
        IpInterface = IP,
        NoBus = None,
        ZigBee = Zigbee,
        KNXip = IP,
        RF = Wireless,
        Tp1 = TP,
    }
}
