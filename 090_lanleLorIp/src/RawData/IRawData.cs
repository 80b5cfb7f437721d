namespace lanleLor.Ip.RawData
{
    /// <summary>The lines of a device's discovery answer, each rendered for the raw-data tab.</summary>
    public interface IRawData
    {
        string Firmware { get; }
        string IpAddressAssignmentMethod { get; }
        string IpAddressSettings { get; }
        string BaseT { get; }
        string SerialNumber { get; }
        string PhysicalAddress { get; }
        string ProgrammingMode { get; }
        string BusState { get; }
        string RoutingMulticast { get; }
        string MacAddress { get; }
    }

    /// <summary>Creates the raw data of a device's answer, by the device's family.</summary>
    public interface IRawDataFactory
    {
        IRawData CreateRawData(string input, IIPDevice device);
    }
}
