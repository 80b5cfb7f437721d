using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using Newtonsoft.Json.Linq;

namespace RenriLia.SMA.Common
{
    /// <summary>A device behind an SMA WebBox (an inverter, a sensor box...), known to the box by its key.</summary>
    [Serializable]
    public abstract class SMASubdevice : NodeBase
    {
        protected SMASubdevice()
        {
        }

        protected SMASubdevice(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Device key", ReadOnly = true)]
        public string DeviceKey { get; set; }
    }
}

namespace RenriLia.SMA.Subdevices
{
    using RenriLia.SMA.Common;

    /// <summary>A solar inverter behind the WebBox.</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Inverter", Icon = "SMA.svg", Parents = "RenriLia.SMA.WebBox, RenriLia.SMA")]
    public class Inverter : SMASubdevice
    {
        public Inverter()
        {
        }

        protected Inverter(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeValue(DisplayName = "Power", Unit = "W", ReadOnly = true)]
        public double Power { get; set; }
    }

    /// <summary>Any other device behind the WebBox (sensor box, meter).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "Device", Icon = "SMA.svg", Parents = "RenriLia.SMA.WebBox, RenriLia.SMA")]
    public class Other : SMASubdevice
    {
        public Other()
        {
        }

        protected Other(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

namespace RenriLia.SMA
{
    /// <summary>An SMA WebBox; its devices are nodes below it (added by the configuration program's import).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "SMA WebBox", Icon = "SMA.svg", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen")]
    public class WebBox : NodeBase
    {
        public WebBox()
        {
        }

        protected WebBox(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Address", Description = "IP address or host name of the WebBox.")]
        public string Address { get; set; }

        [NodeSetting(DisplayName = "Import devices", Editor = "Devices.SMA.SMAWebBoxImport", ReadOnly = true)]
        public string Import { get; set; } = "Configure";
    }
}

namespace RenriLia.SMA.Config
{
    /// <summary>A device a WebBox reported: its key and name, and the Subdevices type that stands for it.</summary>
    public class SMASubdevice
    {
        public string DeviceKey { get; set; }
        public string DeviceName { get; set; }
        /// <summary>Name of the node type in RenriLia.SMA.Subdevices.</summary>
        public string DeviceType { get; set; }
    }

    /// <summary>Asks a WebBox for its devices over its JSON-RPC interface (POST RPC={...} to http://address/rpc, procedure GetDevices).</summary>
    public class SMAJsonRpcImport
    {
        private readonly NodeHost mHost;

        public SMAJsonRpcImport(NodeHost host)
        {
            mHost = host;
        }

        /// <summary>The devices of the WebBox at the node's Address; null when the box can't be reached or answers no device list.</summary>
        public List<SMASubdevice> GetDevices()
        {
            try
            {
                var request = "RPC=" + new JObject { ["version"] = "1.0", ["proc"] = "GetDevices", ["id"] = "1", ["format"] = "JSON" };
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    var response = client.PostAsync("http://" + mHost.GetSetting("Address") + "/rpc",
                        new StringContent(request, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
                    var answer = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                    var devices = answer["result"]?["devices"] as JArray;
                    return devices?.Select(d => new SMASubdevice
                    {
                        DeviceKey = (string)d["key"],
                        DeviceName = (string)d["name"],
                        DeviceType = ((string)d["name"] ?? "").IndexOf("SB", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                     ((string)d["name"] ?? "").IndexOf("STP", StringComparison.OrdinalIgnoreCase) >= 0 ? "Inverter" : "Other",
                    }).ToList();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
