using ObdaLio.Common;

namespace ObdaLio.Converter
{
    /// <summary>A directive as a command on one server reference of a device (Converter.AlexaRequestToNORSAVANRequest).</summary>
    public class BOSRequest
    {
        public string HostId { get; set; }
        public BOSCommandType CommandType { get; set; }
        public BOSReference Reference { get; set; }
        public object Value { get; set; }
    }

    /// <summary>The server's answer to a BOSRequest: its status and the values of the references read.</summary>
    public class BOSResponse
    {
        public BOSResponseStatus Status { get; set; }
        public List<BOSReferenceValue> Values { get; set; } = new List<BOSReferenceValue>();
    }

    public class BOSReferenceValue
    {
        public BOSReference ReferenceName { get; set; }
        public object Value { get; set; }
    }

    /// <summary>A device as discovery lists it: the references it has set (Converter.GetAlexaDiscoveryResponse).</summary>
    public class BOSDeviceDiscovery
    {
        public string HostId { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<AlexaDisplayCategory> DisplayCategories { get; set; } = new List<AlexaDisplayCategory>();
        public List<BOSReference> References { get; set; } = new List<BOSReference>();
    }
}
