using Cyteza.Falcon.Discovery;
using System.Collections.Generic;

namespace NCytezaUpdateV4Lib
{
    public class CIpInterface : IInterface
    {
        public CIpInterface(IpDeviceDiscoveryResult cResult)
        {
            mzName = cResult.FriendlyName;
            mzIndividualAddress = cResult.IndividualAddress.ToString();
            mzSerialNumber = cResult.MacAddress.ToString();
            mzConnectionString = cResult.ToConnectionString();
            maTunnel = new List<string> { mzIndividualAddress };
        }

        public SInterfaceType mType => SInterfaceType.Ip;
        public string mzType => "Ip";
        public string mzName { get; }
        public string mzIndividualAddress { get; }
        public string mzSerialNumber { get; }
        public string mzConnectionString { get; }

        /// <summary>
        ///     Individuelle Adressen der Tunnel der Schnittstelle
        /// </summary>
        public List<string> maTunnel { get; }

        public string mzMaxApduLength { get; set; }
    }

    public class CUsbInterface : IInterface
    {
        public CUsbInterface(UsbDeviceDiscoveryResult cResult)
        {
            mzName = cResult.Name;
            mzIndividualAddress = cResult.IndividualAddress?.ToString();
            mzSerialNumber = cResult.DevicePath;
            mzConnectionString = cResult.DevicePath;
        }

        public SInterfaceType mType => SInterfaceType.Usb;
        public string mzType => "Usb";
        public string mzName { get; }
        public string mzIndividualAddress { get; }
        public string mzSerialNumber { get; }
        public string mzConnectionString { get; }
    }
}
