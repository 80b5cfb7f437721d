using BOSCommon.Log.Data;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ZalraNor.Common;
using ZalraNor.Devices.Base;
using ZalraNor.Driver;
using ZalraNor.Driver.Enums;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;


namespace ZalraNor
{
    /// <summary>
    /// HomeKit endpoints node.
    /// </summary>
    [NodeInfo(DisplayName = "Endpoints",
        Info = "HomeKit endpoints node.",
        Icon = "HomeKit.svg",
        Parents = "ZalraNor.HomeKit, ZalraNor"
    )]
    [Serializable]
    public class Endpoints : NodeBase
    {
        #region Private fields

        private HAPServer mHAPServer;
        private Bonjour mBonjour;

        #endregion

        #region Constructors

        public Endpoints()
        {
        }

        public Endpoints(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        #endregion

        #region Protected functions

        protected override void OnCreate()
        {
            base.OnCreate();
            Users = new List<User>();
            Password = string.Empty;
            AccessoryLTSK = string.Empty;
            // Each start or reset picks a fresh random six-byte ID in colon-separated hex, for
            // example "3F:A0:1C:7B:22:E9", so controllers see it as a new accessory.
            AccessoryPairingID = GenerateRandomMac();
            ConfigurationNumber = 1;
            // This is the floor that GetDelayBetweenEventsInMs enforces, so the default already
            // satisfies it.
            EventsIntervalInMs = 1000;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// True if the HAP server is started.
        /// </summary>
        [NodeSetting]
        public bool Enabled { get; set; }

        /// <summary>
        /// Port on which the HAP server is listening.
        /// </summary>
        [NodeSetting]
        public int Port { get; set; }

        /// <summary>
        /// An interval in which characteristics changes are sent to (Apple) controller. During this time, the events are coalesced. Minimum value is 1000
        /// </summary>
        [NodeSetting(DisplayName = "Events Interval In Milliseconds", Description = "An interval in which characteristics changes are sent to (Apple) controller. During this time, the events are coalesced. Minimum value is 1000.")]
        public uint EventsIntervalInMs { get; set; }

        /// <summary>
        /// True if the server paired with a device.
        /// </summary>
        [NodeSetting(ReadOnly = true)]
        public bool Paired { get; set; }

        /// <summary>
        /// Number of failed authentication attempts.
        /// </summary>
        [NodeSetting(ReadOnly = true, DisplayName = "Failed Authentication Attempts")]
        public int FailedAuthAttempts { get; set; }

        /// <summary>
        /// Setup code used for pairing.
        /// </summary>
        [NodeSetting(ReadOnly = true)]
        public string Password { get; set; }

        /// <summary>
        /// Server's long term secret key used during pairing.
        /// </summary>
        [NodeSetting(ReadOnly = true, Category = "Server")]
        public string AccessoryLTSK { get; set; }

        /// <summary>
        /// Server pairing ID, used during pairing and advertising in a bonjour packet.
        /// </summary>
        [NodeSetting(ReadOnly = true, Category = "Server")]
        public string AccessoryPairingID { get; set; }

        /// <summary>
        /// TXT record number, used in advertising in a bonjour packet. This number must be changed in a bonjour packet everytime any changes are made to accessory (HAP) JSON.
        /// </summary>
        [NodeSetting(ReadOnly = true, Category = "Configuration Number")]
        public ushort ConfigurationNumber { get; set; }

        /// <summary>
        /// List of paired users.
        /// </summary>
        [NodeSetting(ReadOnly = true, Hidden = true)]
        public List<User> Users { get; set; }


        #endregion

        #region Node functions

        /// <summary>
        /// Bonjour will stop, increase its configuration number and start again. 
        /// This is needed when changes are made, such as adding/removing/changing device. It will let the (Apple) controller know tat there were changes.
        /// </summary>
        [NodeFunction(DisplayName = "Restart Bonjour", Description = "Bonjour will stop, increase its configuration number and start again. This is needed when changes are made, such as adding/removing/changing device. It will let the (Apple) controller know that there were changes.")]
        public void RestartBonjour()
        {
            // The new number is advertised so that controllers refetch the accessory JSON.
            // ConfigurationNumber is logged after the call, so the increase must happen first.
            if (mBonjour == null)
            {
                return;
            }

            mBonjour.IncreaseConfigurationNumber();
            WriteDebug(DebugLogSourceType.Endpoint, $"Bonjour restarted with configuration number {ConfigurationNumber}");
        }

        /// <summary>
        /// Completely reset HAP server by removing all pairing data and generate new pairing id. 
        /// This is needed when you want to include it again into the (Apple) controller.
        /// </summary>
        [NodeFunction(Description = "Completely reset HAP server by removing all pairing data and generate new pairing id. This is needed when you want to include it again into the (Apple) controller.")]
        public void Reset()
        {
            // Every pairing field goes back to its OnCreate default, so the node matches a freshly
            // created one.
            FailedAuthAttempts = 0;
            Paired = false;
            Users.Clear();
            Password = string.Empty;
            AccessoryLTSK = string.Empty;
            AccessoryPairingID = GenerateRandomMac();
            ConfigurationNumber = 1;

            // Each cleared value is pushed to the host one by one, so that the stored settings no
            // longer hold the old keys or users.
            Host.PropertyChanged(nameof(FailedAuthAttempts), FailedAuthAttempts);
            Host.PropertyChanged(nameof(Paired), Paired);
            Host.PropertyChanged(nameof(Users), Users);
            Host.PropertyChanged(nameof(Password), Password);
            Host.PropertyChanged(nameof(AccessoryLTSK), AccessoryLTSK);
            Host.PropertyChanged(nameof(AccessoryPairingID), AccessoryPairingID);
            Host.PropertyChanged(nameof(ConfigurationNumber), ConfigurationNumber);

            // The server is restarted only after the fields are cleared, so that it comes back up
            // with the new pairing ID and no users. Each call is skipped when the node is not
            // running.
            mHAPServer?.StopServer();
            mHAPServer?.StartServer();
            mBonjour?.IncreaseConfigurationNumber();
        }

        #endregion

        #region NodeBase functions

        protected override void OnStart()
        {
            base.OnStart();

            // When the node is disabled, neither the server nor Bonjour is created, and the later
            // null checks rely on this.
            if (!Enabled)
            {
                return;
            }

            mHAPServer = new HAPServer(this, Port);
            mHAPServer.StartServer();

            // Port 0 lets the server pick a free port. The chosen port is written back so that
            // Bonjour advertises the real one and later starts reuse it.
            if(Port == 0)
            {
                Port = mHAPServer.Port;
                Host.PropertyChanged(nameof(Port), mHAPServer.Port);
            }

            // Bonjour is created after the port is known, because it advertises this node's
            // settings.
            mBonjour = new Bonjour(this);
            mBonjour.Advertise();

        }

        protected override void OnStop()
        {
            base.OnStop();

            // Bonjour is closed before the server stops, so the service is no longer advertised
            // while the server is going down.
            mBonjour?.Close();
            mBonjour = null;
            mHAPServer?.StopServer();
            mHAPServer = null;
        }

        #endregion

        #region Public functions

        public void SetPaired(bool paired)
        {
            Paired = paired;
            PropertyChanged(nameof(Paired), paired);
            // The pairing state is saved at once rather than left to a later save.
            Host?.SaveSettings();
        }
        
        public void AddUser(string devicePairingID, string deviceLTPK, bool isAdmin, byte permissions)
        {
            // SingleOrDefault throws if two users share a pairing ID, so this method must keep IDs
            // unique. Adding an existing ID only replaces its key. Its admin flag and permissions
            // stay as they were.
            var user = Users.SingleOrDefault(x => x.DevicePairingID == devicePairingID);

            if (user == null)
            {
                var newUser = new User()
                { 
                    DevicePairingID = devicePairingID,
                    DeviceLTPK = deviceLTPK,
                    Admin = isAdmin,
                    Permissions = permissions
                };

                Users.Add(newUser);
            }
            else
            {
                if(user.DeviceLTPK != deviceLTPK)
                {
                    user.DeviceLTPK = deviceLTPK;
                }
            }

            PropertyChanged(nameof(Users), Users);
        }

        public void UpdateUser(string devicePairingId, string? deviceLTPK = null, bool? isAdmin = null, byte? permissions = null)
        {
            var user = Users.SingleOrDefault(x => x.DevicePairingID == devicePairingId);

            if(user == null)
            {
                // Updating an unknown pairing ID does nothing and sends no change notice.
                return;
            }

            // A null argument leaves that field as it is.
            if(deviceLTPK != null)
            {
                user.DeviceLTPK = deviceLTPK;
            }

            if (isAdmin != null)
            {
                user.Admin = isAdmin.Value;
            }

            if (permissions != null)
            {
                user.Permissions = permissions.Value;
            }

            PropertyChanged(nameof(Users), Users);
        }

        public void RemoveUser(string devicePairingId)
        {
            var user = Users.SingleOrDefault(x => x.DevicePairingID == devicePairingId);

            if(user != null)
            {
                Users.Remove(user);
                PropertyChanged(nameof(Users), Users);
            }
        }

        public User? GetUserByPairingId(string devicePairingId)
        {
            return Users.SingleOrDefault(x => x.DevicePairingID == devicePairingId);
        }

        /// <summary>
        /// The key is stored as uppercase hex with no separators, for example {0x0A, 0xFF} becomes
        /// "0AFF".
        /// </summary>
        public void SetAccessoryLTSK(byte[] ltsk)
        {
            AccessoryLTSK = BitConverter.ToString(ltsk).Replace("-", string.Empty);
            PropertyChanged(nameof(AccessoryLTSK), AccessoryLTSK);
            Host?.SaveSettings();
        }

        /// <summary>
        /// Function will go through all HomeKitDevice subnodes and find the biggest AID (Accessory Instance ID). By incrementing this ID, we get the next free AID number.
        /// </summary>
        /// <returns></returns>
        public uint GetNextAid()
        {
            var homeKitDevices = Host.GetSubobjects<HAPDevice>().ToList();
            // AID 1 belongs to the root accessory, so with one device or none the next free AID is
            // 2.
            if (homeKitDevices.Count <= 1)
            {
                return 2;
            }
            else
            {
                return Math.Max(homeKitDevices.Max(x => x.Aid) + 1, 2);
            }
        }

        /// <summary>
        /// Function will go through all HomeKitDevice subnodes to find one with a specific AID. By doing this we can retrieve a device by its AID number.
        /// </summary>
        /// <returns></returns>
        public HAPDevice? GetDeviceByAid(uint aid)
        {
            // This returns null when no device has the AID, and throws when two devices share it.
            return Host.GetSubobjects<HAPDevice>().SingleOrDefault(x => x.Aid == aid);
        }

        public void ReportCharacteristicsChange(uint aid, uint iid, object value)
        {
            // Changes reported while the server is not running are dropped.
            mHAPServer?.ListCharacteristicChange(aid, iid, value);
        }

        /// <summary>
        /// The status starts as ResourceDoesNotExist and becomes Success only when the IID is
        /// found. Only the root accessory's services are searched, whatever the AID is.
        /// </summary>
        public HAPCharacteristic GetCharacteristics(uint aid, uint iid, bool includeMeta, bool includePerms, bool includeType)
        {
            var characteristics = new HAPCharacteristic
            {
                Aid = aid,
                Iid = iid,
                Status = (int)HAPStatusCodes.ResourceDoesNotExist
            };

            // We should just return our one Accessory Information Service. AID must be equal 1.
            var accessory = GetAccessory();

            // Go through every available services in the Accessory, trying to find out if any has a characteristic with the needed Instance Id.
            foreach (var service in accessory.Services)
            {
                // The search does not stop at a match, so a matching IID in a later service
                // overwrites an earlier one.
                var characteristic = service.Characteristics.SingleOrDefault(x => x.Iid == iid);

                if(characteristic != null)
                {
                    characteristics.Value = characteristic.Value;
                    
                    if (includeMeta)
                    {
                        characteristics.Format = characteristic.Format;
                    }

                    if (includePerms)
                    {
                        characteristics.Permissions = characteristic.Permissions;
                    }

                    if (includeType)
                    {
                        characteristics.Type = characteristic.Type;
                    }

                    characteristics.Status = (int)HAPStatusCodes.Success;
                }
            }

            return characteristics;
        }

        public Accessories GetAccessories()
        {
            var accessories = new Accessories();
            var accessory = GetAccessory();
            accessories.AccessoriesList.Add(accessory);


            // Get every device and combine them with roots Accessory Information Service.
            var subDevices = Host.GetSubobjects<HAPDevice>().ToList();

            foreach (var subDevice in subDevices)
            {
                // Devices that return no accessory data are left out of the list.
                var accessoryData = subDevice.GetAccessoryData();
                if (accessoryData != null)
                {
                    accessories.AccessoriesList.Add(accessoryData);
                }
            }


            return accessories;
        }

        public uint GetDelayBetweenEventsInMs()
        {
            // Values under 1000 ms are raised to 1000, saved back to the setting, and announced.
            if(EventsIntervalInMs < 1000)
            {
                EventsIntervalInMs = 1000;
                PropertyChanged(nameof(EventsIntervalInMs), 1000);
            }

            return EventsIntervalInMs;
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Returns the root accessory as an object, containing all service and basic informations about our server.
        /// </summary>
        /// <returns>Root accessory</returns>
        private Accessory GetAccessory()
        {
            var accessoryInformationService = new AccessoryInformationService(manufacturerName: "RenriLia", 
                modelName: "BOS", 
                accessoryName: Host.Name, 
                serial: "B054", 
                firmware: "4.0.0");

            // This service and the information service together make up the root accessory, which
            // has AID 1.
            var hapProtocolInformationService = new HAPProtocolInformationService(8, "4.0.0");

            var accessory = new Accessory(1)
            {
                Services = { accessoryInformationService, hapProtocolInformationService }
            };
            
            return accessory;
        }

        private string GenerateRandomMac()
        {
            // This Random is not cryptographic. It is only used to make the pairing ID.
            var random = new Random();
            byte[] data = new byte[6];
            random.NextBytes(data);

            // Each byte becomes two hex digits followed by ":", and the last colon is trimmed,
            // giving "AA:BB:CC:DD:EE:FF".
            return string.Concat(data.Select(x => $"{x.ToString("X2")}:")).TrimEnd(':');
        }

        #endregion
    }
}
