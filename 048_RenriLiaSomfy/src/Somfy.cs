/*
 * Holds the gateway box's connection and login settings as node properties that raise a change
 * notification on every write, and links the node to its device driver and its discovery driver.
 * OnInit builds both drivers, handing each this node. Discovery results flow back through
 * DiscoveryComplete into the address settings. The public methods take device lists and events and
 * match them to child SomfyBOSDevice nodes by DeviceURL: known devices are updated, and unknown
 * devices become new subnodes carrying only the value nodes they support.
 */
using BOSCommon.Node.Common;
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver;
using RenriLia.Somfy.Driver.Discovery;
using RenriLia.Somfy.Common;
using System.Runtime.Serialization;
using RenriLia.Somfy.Values;
using BOSCommon.Drivers.Common;
using BOSCommon.Drivers.Discovery;
using RenriLia.Somfy.Driver.JSONClasses;

namespace RenriLia.Somfy
{
    [Serializable]
    [NodeInfo(DisplayName = "Somfy", Icon = "Somfy.svg", Info = "Somfy TaHoma driver.", Catergory = "Devices", Parents = "DorroFen.Devices, DorroFen")]
    public class Somfy : NodeBaseDevice
    {
        /// <summary>
        /// Returns null until OnInit has created the driver.
        /// </summary>
        public override IDriver Driver { get { return mDriver; } }
        private SomfyDriver? mDriver;

        public Somfy() : base() { }

        public Somfy(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        /// <summary>
        /// Sets the starting values for a new node. The string fields are nullable, so setting them
        /// to empty strings here makes their getters return non-null values.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            IP = string.Empty;
            // Default port used when discovery reports none; see DiscoveryComplete.
            Port = 8443;
            EventsFetchPeriodInSeconds = 5;
            GatewayPIN = string.Empty;
            Email = string.Empty;
            Password = string.Empty;
            BearerToken = string.Empty;
        }

        protected override void OnInit()
        {
            base.OnInit();

            // The driver and the discovery driver both receive this node. The driver is created
            // first, so Driver is already set when discovery starts.
            mDriver = new SomfyDriver(this);

            InitDiscovery(new DiscoveryDriverKizbox(this));
        }

        #region Settings

        [NodeSetting(DisplayName = "IP Address", Description = "IP address of TaHoma box.")]
        public string IP
        {
            get { return ip; }
            set { ip = value; OnPropertyChanged("IP"); }
        }
        private string ip;

        [NodeSetting(DisplayName = "Port", Description = "Port of TaHoma box.")]
        public int Port
        {
            get { return port; }
            set { port = value; OnPropertyChanged("Port"); }
        }
        private int port;

        [NodeSetting(DisplayName = "Events Fetch Period (in seconds)", Description = "If there is no fetch requests in 10 minutes, the listener is destroyed.")]
        public int EventsFetchPeriodInSeconds
        {
            get { return eventsFetchPeriodInSeconds; }
            set { eventsFetchPeriodInSeconds = value; OnPropertyChanged("EventsFetchPeriodInSeconds"); }
        }
        private int eventsFetchPeriodInSeconds;

        [NodeSetting(Category = "Login Data", DisplayName = "Email", Description = "Somfy account email where your TaHoma device is registered.")]
        public string Email
        {
            get { return email; }
            set { email = value; OnPropertyChanged("Email"); }
        }
        private string? email;

        [NodeSetting(Category = "Login Data", DisplayName = "Password", PasswordField = true, Description = "Somfy account password.")]
        public string Password
        {
            get { return password; }
            set { password = value; OnPropertyChanged("Password"); }
        }
        private string? password;

        [NodeSetting(Category = "Login Data", DisplayName = "Gateway PIN", Description = "PIN can be found on TaHoma box.")]
        public string GatewayPIN
        {
            get { return gatewayPIN; }
            set { gatewayPIN = value; OnPropertyChanged("GatewayPIN"); }
        }
        private string? gatewayPIN;

        [NodeSetting(Category = "Login Data", DisplayName = "Token", Description = "Token which is used to locally communicate with TaHoma.", ReadOnly = true)]
        public string BearerToken
        {
            get { return bearerToken; }
            set { bearerToken = value; OnPropertyChanged("BearerToken"); }
        }
        private string? bearerToken;

        #endregion

        #region Functions

        /// <summary>
        /// Empties the stored token and then restarts the host synchronously. The caller is blocked
        /// until the restart task finishes.
        /// </summary>
        [NodeFunction(DisplayName = "Clear Bearer Token", Description = "It clears bearer token, so that at start it will go through authentication procedure again, and obtain new bearer token.")]
        public void ClearBearerToken()
        {
            SetBearerToken(string.Empty);
            // The restart comes after the token is cleared, so the host starts up again with an
            // empty token.
            Host.RestartAsync().GetAwaiter().GetResult();
        }

        #endregion

        #region Overrided methods

        /// <summary>
        /// Ignores any discovery result that is not a DiscoveryDataKizbox. Each field is applied
        /// under its own rule, so a partial result never wipes settings it doesn't carry.
        /// </summary>
        public override void DiscoveryComplete(DiscoveryData data)
        {
            DiscoveryDataKizbox? discoveryDataKizbox = data as DiscoveryDataKizbox;
            if (discoveryDataKizbox == null) return;

            // The PIN is copied only when the result carries one, so a PIN typed in by hand is
            // kept otherwise.
            if (discoveryDataKizbox.GatewayPIN != null)
                GatewayPIN = discoveryDataKizbox.GatewayPIN;
            // A port of 0 means none was found. For example, a result with Port 0 leaves the
            // default 8443 in place, while a result with 443 replaces it.
            if (discoveryDataKizbox.Port != 0)
                Port = discoveryDataKizbox.Port;

            if (discoveryDataKizbox.IPAddress != null)
                IP = discoveryDataKizbox.IPAddress;

            return;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Forwards the command to the driver unchanged and completes when the driver's call
        /// completes.
        /// </summary>
        public async Task DeviceExecuteAsync(string deviceURL, string label, string commandName, object?[]? commandParameters)
        {
            await mDriver.DeviceExecuteAsync(deviceURL, label, commandName, commandParameters);
        }

        /// <summary>
        /// Goes through the property setter, so the token change raises the same notification as
        /// any other setting.
        /// </summary>
        public void SetBearerToken(string token)
        {
            BearerToken = token;
        }

        /// <summary>
        /// Null entries in the list are skipped. A device that already has a node only has its
        /// values refreshed. A new device gets a node only if at least one value type supports it.
        /// </summary>
        public void UpdateDevices(List<SomfyDevice> devices)
        {
            foreach (var device in devices)
            {
                if (device == null) continue;
                // Searches the whole subtree under this node, not just its direct children.
                // SingleOrDefault returns null when nothing matches and throws if two nodes share
                // the same DeviceURL.
                SomfyBOSDevice? existingDevice = Host?.GetDescendantsNodeObjectsOfType<SomfyBOSDevice>().SingleOrDefault(x => x.DeviceURL == device.DeviceURL);
                if (existingDevice != null)
                {
                    existingDevice.UpdateValues(device);
                }
                else
                {
                    // Each capability check runs independently, so one device can get several
                    // values. For example, a device passing only the OpenClose and Closure checks
                    // gets exactly those two value subnodes, in the order of the checks below.
                    List<SomfyValueBase> nodeValues = new List<SomfyValueBase> { };
                    if (SomfyValueOnOff.IsSupported(device))
                    {
                        SomfyValueOnOff somfyValueOnOff = new SomfyValueOnOff();
                        nodeValues.Add(somfyValueOnOff);
                    }
                    if (SomfyValueOpenClose.IsSupported(device))
                    {
                        SomfyValueOpenClose somfyValueOpenClose = new SomfyValueOpenClose();
                        nodeValues.Add(somfyValueOpenClose);
                    }
                    if (SomfyValueOpenCloseNoState.IsSupported(device))
                    {
                        SomfyValueOpenCloseNoState somfyValueOpenCloseNoState = new SomfyValueOpenCloseNoState();
                        nodeValues.Add(somfyValueOpenCloseNoState);
                    }
                    if (SomfyValueClosure.IsSupported(device))
                    {
                        SomfyValueClosure somfyValueClosure = new SomfyValueClosure();
                        nodeValues.Add(somfyValueClosure);
                    }
                    if (SomfyValueOccupancy.IsSupported(device))
                    {
                        SomfyValueOccupancy somfyValueOccupancy = new SomfyValueOccupancy();
                        nodeValues.Add(somfyValueOccupancy);
                    }
                    if (SomfyValueUpDown.IsSupported(device))
                    {
                        SomfyValueUpDown somfyValueUpDown = new SomfyValueUpDown();
                        nodeValues.Add(somfyValueUpDown);
                    }
                    if (SomfyValueSlatOrientation.IsSupported(device))
                    {
                        SomfyValueSlatOrientation somfyValueSlatOrientation = new SomfyValueSlatOrientation();
                        nodeValues.Add(somfyValueSlatOrientation);
                    }
                    if (SomfyValueSlatTilt.IsSupported(device))
                    {
                        SomfyValueSlatTilt somfyValueSlatTilt = new SomfyValueSlatTilt();
                        nodeValues.Add(somfyValueSlatTilt);
                    }
                    if (SomfyValueLevel.IsSupported(device))
                    {
                        SomfyValueLevel somfyValueLevel = new SomfyValueLevel();
                        nodeValues.Add(somfyValueLevel);
                    }
                    if (SomfyValueStatelessOnOff.IsSupported(device))
                    {
                        SomfyValueStatelessOnOff somfyValueStatelessOnOff = new SomfyValueStatelessOnOff();
                        nodeValues.Add(somfyValueStatelessOnOff);
                    }
                    if (SomfyValueThermostatMode.IsSupported(device))
                    {
                        SomfyValueThermostatMode somfyValueThermostatMode = new SomfyValueThermostatMode();
                        nodeValues.Add(somfyValueThermostatMode);
                    }
                    if (SomfyValueCoolingTargetTemperature.IsSupported(device))
                    {
                        SomfyValueCoolingTargetTemperature somfyValueCoolingTargetTemperature = new SomfyValueCoolingTargetTemperature();
                        nodeValues.Add(somfyValueCoolingTargetTemperature);
                    }
                    if (SomfyValueHeatingTargetTemperature.IsSupported(device))
                    {
                        SomfyValueHeatingTargetTemperature somfyValueHeatingTargetTemperature = new SomfyValueHeatingTargetTemperature();
                        nodeValues.Add(somfyValueHeatingTargetTemperature);
                    }
                    if (SomfyValueRoomTemperature.IsSupported(device))
                    {
                        SomfyValueRoomTemperature somfyValueRoomTemperature = new SomfyValueRoomTemperature();
                        nodeValues.Add(somfyValueRoomTemperature);
                    }
                    // A device that passes none of the checks gets no node. It is checked again on
                    // the next call, because the lookup above will still find no node for it.
                    if (nodeValues.Count > 0)
                    {
                        var somfyBOSDevice = new SomfyBOSDevice();
                        // Falls back to this fixed name when the device has no label. Several
                        // unlabelled devices therefore share the same display name and are told
                        // apart only by DeviceURL.
                        string nodeName = "New Device";
                        if (device.Label != null)
                            nodeName = device.Label;

                        NodeHost? somfyBOSDeviceNode = this.Host?.AddSubnode(nodeName, somfyBOSDevice);
                        // Each value is attached under the new device node, named by its
                        // ValueName.
                        nodeValues.ForEach(x => { somfyBOSDeviceNode?.AddSubnode(x.ValueName, x); });
                        // UpdateValues is called only after the device node and all its value
                        // nodes have been added.
                        somfyBOSDevice.UpdateValues(device);
                    }
                }
            }
        }

        /// <summary>
        /// Routes each event to the device node whose DeviceURL matches. Events for devices with no
        /// node are dropped, and events never create nodes; only UpdateDevices does.
        /// </summary>
        public void HandleEvents(List<SomfyEvent> events)
        {
            foreach (var eventData in events)
            {
                // Uses the same subtree lookup as UpdateDevices, so it has the same rule of at
                // most one node per URL.
                SomfyBOSDevice? existingDevice = Host?.GetDescendantsNodeObjectsOfType<SomfyBOSDevice>().SingleOrDefault(x => x.DeviceURL == eventData.DeviceURL);
                if (existingDevice == null) continue;

                existingDevice.HandleEvent(eventData);
            }
        }

        #endregion

    }
}
