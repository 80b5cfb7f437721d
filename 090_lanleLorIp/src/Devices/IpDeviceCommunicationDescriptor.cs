/*
 * Holds three port numbers for a device's service, command and firmware update endpoints; the
 * setters are internal, so only this assembly can assign them, and each reads 0 until it is set.
 */
using System.Security.Cryptography;
using System.IO.Compression;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Exceptions;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Utils;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware.Firmwares;
using Newtonsoft.Json;
using lanleLor.Base;

namespace lanleLor.Ip.Devices
{
    public class IpDeviceCommunicationDescriptor
    {
        public int ServiceEndPort { get; internal set; }
        public int CommandEndPort { get; internal set; }
        public int FirmwareUpdatePort { get; internal set; }
    }
}
