/*
 * Represents one configurable smart home device as a node whose trait settings drive three jobs:
 * describing the device, reporting its state and carrying out commands. GetActiveTraits collects
 * the trait objects whose IsSet returns true, and GetAttributes, GetStates and Execute each walk
 * that list, letting every trait write into a shared payload. A change to the online flag, or any
 * call to OnValueChanged, restarts a one-shot 500 ms timer. When that timer expires, a state
 * report is queued on the parent Devices node, so a burst of changes collapses into one report.
 * OnInit must run before the timer or the parent is used, and OnStop tears the timer down.
 * ConvertSettings rewrites stored device type settings from two older numbering schemes into the
 * current DeviceTypes values.
 */
using BOSCommon;
using BOSCommon.Data;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Obsolete;
using SollaRex.Common;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.Traits;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Timers;

namespace SollaRex
{
	/// <summary>
	/// This node represents a specific device.
	/// </summary>
	[Serializable]
	[NodeInfo(DisplayName = "Device",
        Icon = "Endpoint.svg",
        Info = "Google smart home device node.",
		Parents = "SollaRex.Devices, SollaRex; SollaRex.DevicesFolder, SollaRex",
		SystemNode = false)]
	public class Device : NodeBase, IConvertSettings
	{
		#region Public settings

		/// <summary>
		/// This is the same ide as the Node display name
		/// </summary>
		[NodeSetting(DisplayName = "Name", ReadOnly = true)]
		public string Name { get; set; }

		/// <summary>
		/// When non-empty, this overrides the host node name as the device Name; see GetName.
		/// </summary>
		[NodeSetting(DisplayName = "Display Name")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Stored under the setting name DeviceType3, which matches the name ConvertSettings gives
        /// to older DeviceType and DeviceType2 entries after remapping their numbers. GetAttributes
        /// passes it into every device description, and OnCreate defaults it to Light.
        /// </summary>
        [NodeSetting(DisplayName = "Device Type")]
        public DeviceTypes DeviceType3 { get; set; }

        #region Traits

        /// <summary>
        /// Each trait below is described, reported and executed only while its IsSet returns true.
        /// GetActiveTraits checks every one of them without a null check, which OnCreate covers for
        /// new nodes by creating each instance.
        /// </summary>
        [NodeSetting(DisplayName = "Arm/Disarm Trait", Category = "Traits", Description = "This trait supports arming and disarming as used in, for example, security systems.")]
        public ArmDisarmTrait ArmDisarmTrait { get; set; }

        [NodeSetting(DisplayName = "Brightness Trait", Category = "Traits", Description = "This trait controls the brightness of a device.")]
        public BrightnessTrait BrightnessTrait { get; set; }

        [NodeSetting(DisplayName = "Channel Trait", Category = "Traits", Description = "This trait belongs to devices that support TV channels on a media device.")]
        public ChannelTrait ChannelTrait { get; set; }

        [NodeSetting(DisplayName = "ColorSetting Trait", Category = "Traits", Description = "This trait applies to devices, such as smart lights, that can change color or color temperature.")]
        public ColorSettingTrait ColorSettingTrait { get; set; }

        [NodeSetting(DisplayName = "Cook Trait", Category = "Traits", Description = "This trait belongs to devices that can cook food according to supported cooking modes.")]
        public CookTrait CookTrait { get; set; }

        [NodeSetting(DisplayName = "Dock Trait", Category = "Traits", Description = "This trait is designed for self-mobile devices that can be commanded to return for charging.")]
        public DockTrait DockTrait { get; set; }

        [NodeSetting(DisplayName = "Energy Storage Trait", Category = "Traits", Description = "This trait belongs to devices that can store energy in a battery and potentially recharge, or devices that can charge another device.")]
        public EnergyStorageTrait EnergyStorageTrait { get; set; }

        [NodeSetting(DisplayName = "FanSpeed Trait", Category = "Traits", Description = "This trait belongs to devices that support setting the speed of a fan.")]
        public FanSpeedTrait FanSpeedTrait { get; set; }

        [NodeSetting(DisplayName = "Fill Trait", Category = "Traits", Description = "This trait applies to devices that support being filled, such as a bathtub. A device supporting this trait may support filling to various levels.")]
        public FillTrait FillTrait { get; set; }

        [NodeSetting(DisplayName = "Humidity Setting Trait", Category = "Traits", Description = "This trait belongs to devices that support humidity settings such as humidifiers and dehumidifiers.")]
        public HumiditySettingTrait HumiditySettingTrait { get; set; }

        [NodeSetting(DisplayName = "InputSelector Trait", Category = "Traits", Description = "This trait is used for devices which are able to switch inputs.")]
        public InputSelectorTrait InputSelectorTrait { get; set; }

        [NodeSetting(DisplayName = "Locator Trait", Category = "Traits", Description = "This trait is used for devices that can be \"found\". This includes phones, robots (including vacuums and mowers), drones, and tag-specific products that attach to other devices.")]
        public LocatorTrait LocatorTrait { get; set; }

        [NodeSetting(DisplayName = "Lock/Unlock Trait", Category = "Traits", Description = "This trait belongs to any devices that support locking and unlocking, and/or reporting a locked state.")]
        public LockUnlockTrait LockUnlockTrait { get; set; }

        [NodeSetting(DisplayName = "Modes Trait", Category = "Traits", Description = "This trait covers all available modes and mode-specific settings for a device.")]
        public ModesTrait ModesTrait { get; set; }

        [NodeSetting(DisplayName = "ObjectDetection Trait", Category = "Traits", Description = "This trait belongs to devices that can detect objects and send a notification to the user.")]
        public ObjectDetectionTrait ObjectDetectionTrait { get; set; }

        [NodeSetting(DisplayName = "OnOff Trait", Category = "Traits", Description = "The basic on and off functionality for any device that has binary on and off, including plugs and switches as well as many future devices.")]
        public OnOffTrait OnOffTrait { get; set; }

        [NodeSetting(DisplayName = "Open/Close Trait", Category = "Traits", Description = "This trait belongs to devices that support opening and closing.")]
        public OpenCloseTrait OpenCloseTrait { get; set; }

        [NodeSetting(DisplayName = "Reboot Trait", Category = "Traits", Description = "This trait belongs to devices that support rebooting, such as routers. The device needs to support rebooting as a single action.")]
        public RebootTrait RebootTrait { get; set; }

        [NodeSetting(DisplayName = "Rotation Trait", Category = "Traits", Description = "This trait belongs to devices that support rotation, such as blinds with rotatable slats.")]
        public RotationTrait RotationTrait { get; set; }

        [NodeSetting(DisplayName = "RunCycle Trait", Category = "Traits", Description = "This trait represents any device that has an ongoing duration for its operation which can be queried.")]
        public RunCycleTrait RunCycleTrait { get; set; }

        [NodeSetting(DisplayName = "Scene Trait", Category = "Traits", Description = "Scenes are implemented as virtual devices and activated by name.")]
        public SceneTrait SceneTrait { get; set; }

        [NodeSetting(DisplayName = "Sensor State Trait", Category = "Traits", Description = "This trait covers both quantitative measurement and qualitative state.")]
        public SensorStateTrait SensorStateTrait { get; set; }

        [NodeSetting(DisplayName = "StartStop Trait", Category = "Traits", Description = "This trait is for starting and stopping the device. Starting and stopping a device serves a similar function to turning it on and off.")]
        public StartStopTrait StartStopTrait { get; set; }

        /// <summary>
        /// Unlike its neighbours, this property drops the Trait suffix from its name, so code
        /// refers to it as TemperatureControl.
        /// </summary>
        [NodeSetting(DisplayName = "TemperatureControl Trait", Category = "Traits", Description = "Trait for devices (other than thermostats) that support controlling temperature, either within or around the device.")]
        public TemperatureControlTrait TemperatureControl { get; set; }

        [NodeSetting(DisplayName = "TemperatureSetting Trait", Category = "Traits", Description = "This trait covers handling both temperature point and modes.")]
        public TemperatureSettingTrait TemperatureSettingTrait { get; set; }

        [NodeSetting(DisplayName = "Timer Trait", Category = "Traits", Description = "The Timer trait represents a timer on a device.")]
        public TimerTrait TimerTrait { get; set; }

        [NodeSetting(DisplayName = "Toggles Trait", Category = "Traits", Description = "This trait belongs to any devices with settings that can only exist in one of two states. In other words, this trait covers all available custom binary settings on a device.")]
        public TogglesTrait TogglesTrait { get; set; }

        [NodeSetting(DisplayName = "Transport Control Trait", Category = "Traits", Description = "This trait is used for devices which are able to control media playback (for example, resuming music while it is paused).")]
        public TransportControlTrait TransportControlTrait { get; set; }

        [NodeSetting(DisplayName = "Volume Trait", Category = "Traits", Description = "This trait belongs to devices which are able to change volume (for example, setting the volume to a certain level, mute, or unmute).")]
        public VolumeTrait VolumeTrait { get; set; }

        #endregion
        #endregion

        #region Public values

        /// <summary>
        /// Reported as the online field of state payloads; while false, GetStates and Execute skip
        /// the traits entirely and answer with offline responses.
        /// </summary>
        [NodeValue(DisplayName = "Online")]
        public bool DeviceOnline
        {
            get
            {
                return mDeviceOnline;
            }
            set
            {
                // Assigning the current value again returns early, so no property notification is
                // sent and the report timer is not restarted.
                if (mDeviceOnline == value)
                {
                    return;
                }
                mDeviceOnline = value;
                // The host is notified first, then the debounce timer is restarted so a state
                // report follows about 500 ms after the last change; this requires the timer that
                // OnInit creates.
                Host.PropertyChanged(nameof(DeviceOnline), value);
                OnValueChanged();
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Parent Devices node looked up in OnInit; it receives the queued state reports and the
        /// event notifications.
        /// </summary>
        private Devices mParent;
        /// <summary>
        /// One-shot 500 ms timer used to debounce state reports; it is null before OnInit and after
        /// OnStop.
        /// </summary>
        private System.Timers.Timer mReportStateDelayTimer;
        /// <summary>
        /// Backing field for DeviceOnline; OnCreate writes it directly so creation raises no change
        /// notification.
        /// </summary>
        private bool mDeviceOnline;

        #endregion

        #region Constructors

        public Device()
            : base()
        {
        }

        /// <summary>
        /// Serialization constructor for the Serializable pattern; it only hands the stored data to
        /// NodeBase, and the parent and timer fields are set up later in OnInit.
        /// </summary>
        public Device(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion

        #region Public methods

        public override void Rename()
        {
            base.Rename();
            // Name is recomputed after the base rename because, with no DisplayName, it mirrors
            // Host.Name; the host is then told so the read-only setting shows the new value.
            Name = GetName();
            Host.PropertyChanged(nameof(Name), Name);
        }

        #endregion

        #region Event methods

        protected override void OnCreate()
        {
            base.OnCreate();
            // Writing the field instead of DeviceOnline bypasses the setter, which would notify
            // the host and restart the report timer that only OnInit creates.
            mDeviceOnline = true;

            #region Set default values

            // Every trait property gets an instance here so GetActiveTraits can call IsSet on each
            // one; whether a trait is active is decided by its own IsSet, not by its presence.
            DeviceType3 = DeviceTypes.Light;
            BrightnessTrait = new BrightnessTrait();
            ColorSettingTrait = new ColorSettingTrait();
            DockTrait = new DockTrait();
            EnergyStorageTrait = new EnergyStorageTrait();
            FanSpeedTrait = new FanSpeedTrait();
            OnOffTrait = new OnOffTrait();
            RunCycleTrait = new RunCycleTrait();
            SceneTrait = new SceneTrait();
            StartStopTrait = new StartStopTrait();
            TemperatureControl = new TemperatureControlTrait();
            TemperatureSettingTrait = new TemperatureSettingTrait();
            ArmDisarmTrait = new ArmDisarmTrait();
            HumiditySettingTrait = new HumiditySettingTrait();
            FillTrait = new FillTrait();
            LocatorTrait = new LocatorTrait();
            LockUnlockTrait = new LockUnlockTrait();
            OpenCloseTrait = new OpenCloseTrait();
            RebootTrait = new RebootTrait();
            RotationTrait = new RotationTrait();
            ModesTrait = new ModesTrait();
            TimerTrait = new TimerTrait();
            TogglesTrait = new TogglesTrait();
            ChannelTrait = new ChannelTrait();
            CookTrait = new CookTrait();
            InputSelectorTrait = new InputSelectorTrait();
            ObjectDetectionTrait = new ObjectDetectionTrait();
            VolumeTrait = new VolumeTrait();
            TransportControlTrait = new TransportControlTrait();
            SensorStateTrait = new SensorStateTrait();

            #endregion
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Name is derived at every start, so a stored DisplayName still takes precedence over
            // the host name.
            Name = GetName();
            Host.PropertyChanged(nameof(Name), Name);

            // Asks the host for the parent object of type Devices; the direct cast throws if some
            // other type comes back, while a null result leaves mParent null.
            mParent = (Devices)Host.GetParentObject(typeof(Devices));

            // AutoReset false makes the timer fire once per Start, so OnValueChanged can use Stop
            // and Start to push that single firing back by 500 ms each time. Without a
            // synchronizing object, Elapsed is raised on a thread pool thread.
            mReportStateDelayTimer = new System.Timers.Timer(500);
            mReportStateDelayTimer.AutoReset = false;
            mReportStateDelayTimer.Elapsed += OnReportStateDelay;
        }

        protected override void OnStop()
        {
            base.OnStop();

            if (mReportStateDelayTimer != null)
            {
                // The handler is detached, then the timer is stopped and disposed; clearing the
                // field lets a repeated OnStop pass the null check without touching a disposed
                // timer.
                mReportStateDelayTimer.Elapsed -= OnReportStateDelay;
                mReportStateDelayTimer.Stop();
                mReportStateDelayTimer.Dispose();
                mReportStateDelayTimer = null;
            }
        }

        #endregion

        #region Public Google methods

        /// <summary>
        /// Returns the attributes of the device
        /// These include all traits the device supports including the attributes
        /// of those traits.
        /// </summary>
        /// <returns>All attributes of this device</returns>
        public GoogleDevice GetAttributes(string groupName)
        {
            // A device with no active trait yields null rather than an empty description, so
            // callers must handle a null result.
            var activeTraits = GetActiveTraits();
            if (activeTraits.Count < 1)
            {
                return null;
            }

            // The license is fetched from the main node by function name and cast directly; its
            // AccessID goes into every device description.
            var license = (License2)Host.MainNode.CallFunction("GetLicense", null);

            // Each active trait adds its own attribute entries to this shared JObject, in the
            // order GetActiveTraits returns them.
            GoogleDevice tDevice = new GoogleDevice(Host.ID, DeviceType3, Name, license.AccessID, groupName);
            tDevice.Attributes = new JObject();

            foreach (var trait in activeTraits)
            {
                trait.GetAttributes(tDevice);
            }

            // Traits may be active yet contribute no attributes. For example, if the only active
            // trait writes nothing, the empty object is replaced by null and the description is
            // still returned.
            if (tDevice.Attributes.Count <= 0)
            {
                // No attributes remove from object
                tDevice.Attributes = null;
            }
            return tDevice;
        }

        /// <summary>
        /// isStateReport selects the offline format. Within this class, true is used for the
        /// debounced reports built in OnReportStateDelay, and false for the states attached to
        /// Execute responses.
        /// </summary>
        public DeviceInfo GetStates(bool isStateReport)
        {
            var info = new DeviceInfo(Host.ID);

            if (!DeviceOnline)
            {               
                // An offline device contributes no trait states. A state report then carries only
                // online=false, while the other format gets an errorCode of deviceOffline and an
                // ERROR status, with no online field.
                if(isStateReport)
                {
                    info.State.Add("online", DeviceOnline);
                }
                else
                {
                    info.State.Add("errorCode", "deviceOffline");
                    info.State.Add("status", ExecuteStateEnum.ERROR.ToString());
                }
                return info;
            }      

            var activeTraits = GetActiveTraits();
            foreach (var trait in activeTraits)
            {
                trait.GetStates(info.State);
            }

            // online is added after the traits have written their values; on this path it is
            // always true, because the offline case returned above.
            info.State.Add("online", DeviceOnline);
            return info;
        }

        /// <summary>
        /// Builds a new list on each call, checked in a fixed order that differs from the property
        /// declaration order. That order decides which trait writes first into attributes and
        /// states, and which trait sees each command first in Execute. If no trait is set, the list
        /// is empty.
        /// </summary>
        private List<TraitBase> GetActiveTraits()
        {
            var traits = new List<TraitBase>();

            if (BrightnessTrait.IsSet())
            {
                traits.Add(BrightnessTrait);
            }
             
            if (ColorSettingTrait.IsSet())
            {
                traits.Add(ColorSettingTrait);
            }
             
            if (DockTrait.IsSet())
            {
                traits.Add(DockTrait);
            }
             
            if (EnergyStorageTrait.IsSet())
            {
                traits.Add(EnergyStorageTrait);
            }
             
            if (FanSpeedTrait.IsSet())
            {
                traits.Add(FanSpeedTrait);
            }
             
            if (OnOffTrait.IsSet())
            {
                traits.Add(OnOffTrait);
            }
             
            if (RunCycleTrait.IsSet())
            {
                traits.Add(RunCycleTrait);
            }
             
            if (SceneTrait.IsSet())
            {
                traits.Add(SceneTrait);
            }
             
            if (StartStopTrait.IsSet())
            {
                traits.Add(StartStopTrait);
            }
             
            if (TemperatureControl.IsSet())
            {
                traits.Add(TemperatureControl);
            }
             
            if (TemperatureSettingTrait.IsSet())
            {
                traits.Add(TemperatureSettingTrait);
            }
             
            if (ArmDisarmTrait.IsSet())
            {
                traits.Add(ArmDisarmTrait);
            }
             
            if (HumiditySettingTrait.IsSet())
            {
                traits.Add(HumiditySettingTrait);
            }
             
            if (LocatorTrait.IsSet())
            {
                traits.Add(LocatorTrait);
            }
             
            if (FillTrait.IsSet())
            {
                traits.Add(FillTrait);
            }
             
            if (LockUnlockTrait.IsSet())
            {
                traits.Add(LockUnlockTrait);
            }
             
            if (OpenCloseTrait.IsSet())
            {
                traits.Add(OpenCloseTrait);
            }
             
            if (RebootTrait.IsSet())
            {
                traits.Add(RebootTrait);
            }
             
            if (RotationTrait.IsSet())
            {
                traits.Add(RotationTrait);
            }
             
            if (ModesTrait.IsSet())
            {
                traits.Add(ModesTrait);
            }
             
            if (TimerTrait.IsSet())
            {
                traits.Add(TimerTrait);
            }
             
            if (TogglesTrait.IsSet())
            {
                traits.Add(TogglesTrait);
            }
             
            if (ChannelTrait.IsSet())
            {
                traits.Add(ChannelTrait);
            }
             
            if (CookTrait.IsSet())
            {
                traits.Add(CookTrait);
            }
             
            if (InputSelectorTrait.IsSet())
            {
                traits.Add(InputSelectorTrait);
            }
             
            if (ObjectDetectionTrait.IsSet())
            {
                traits.Add(ObjectDetectionTrait);
            }
             
            if (TransportControlTrait.IsSet())
            {
                traits.Add(TransportControlTrait);
            }
             
            if (VolumeTrait.IsSet())
            {
                traits.Add(VolumeTrait);
            }
             
            if (SensorStateTrait.IsSet())
            {
                traits.Add(SensorStateTrait);
            }

            return traits;
        }

        public ResponseExecuteCommand Execute(List<RequestExecution> commands)
        {
            var response = new ResponseExecuteCommand();
            response.Ids.Add(Host.ID);
            // The response starts as ERROR for this device's ID and changes only when a trait
            // handles a command.
            response.Status = ExecuteStateEnum.ERROR.ToString();

            if (!DeviceOnline)
            {
                // An offline device rejects the whole batch with deviceOffline, without offering
                // any command to a trait.
                response.ErrorCode = "deviceOffline";
                return response;
            }

            var activeTraits = GetActiveTraits();
            // Every command is offered to every active trait, and each trait that does not answer
            // WrongTrait overwrites the status. The last handling trait of the last handled
            // command therefore decides the result. For example, if the first command ends in a
            // non-error state and a trait returns ERROR for the second, the final status is ERROR.
            // An empty command list, or commands no trait handles, leave ERROR.
            foreach (var command in commands)
            {
                foreach (var trait in activeTraits)
                {
                    var execState = trait.ExecuteCommand(command, response);
                    if (execState != ExecuteStateEnum.WrongTrait)
                    {
                        response.Status = execState.ToString();
                    }
                }
            }

            // Current states are attached only on a non-error outcome; the online check above
            // means GetStates normally takes its trait branch here.
            if(response.Status != ExecuteStateEnum.ERROR.ToString())
            {
                response.States = GetStates(false).State;
            }
            
            return response;
        }

        /// <summary>
        /// Debounces state reporting by stopping and restarting the one-shot timer, so calls less
        /// than 500 ms apart yield one report, 500 ms after the last call. Example: calls at 0, 300
        /// and 600 ms produce a single report at about 1100 ms. It requires the timer created in
        /// OnInit.
        /// </summary>
        public void OnValueChanged()
        {
            mReportStateDelayTimer.Stop();
            mReportStateDelayTimer.Start();
        }

        public void OnEvent(DeviceInfo deviceInfo)
        {
            // The event is passed straight to the parent Devices node without any debounce; this
            // requires the mParent that OnInit sets.
            mParent.SendNotification(deviceInfo);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs on a timer thread once the debounce period ends and builds a state-report payload,
        /// so an offline device queues just online=false. The null check covers a host that
        /// returned no Devices parent.
        /// </summary>
        private void OnReportStateDelay(object sender, ElapsedEventArgs e)
        {
            if (mParent != null)
            {
                mParent.EnqeueReportState(GetStates(true));
            }
        }

        /// <summary>
        /// Example: a DisplayName of "Kitchen" gives the Name "Kitchen"; an empty or null
        /// DisplayName falls back to the host node's name.
        /// </summary>
        private string GetName()
        {
            // backwards compatibility
            if(!string.IsNullOrEmpty(DisplayName))
            {
                return DisplayName;
            }

            return Host.Name;
        }

        #endregion

        #region IConvertSettings implementation

        /// <summary>
        /// Upgrades the device type setting from older numbering schemes by changing the matching
        /// NodeSettingData entries in place, then returns the same list; entries with other names
        /// are untouched.
        /// </summary>
        public List<NodeSettingData> ConvertSettings(List<NodeSettingData> input)
        {
            // Only the first entry named DeviceType is converted. Its Value must hold a boxed int
            // or an int-based enum, or the unboxing cast throws InvalidCastException.
            var oldItem = input.FirstOrDefault(x => x.Name == "DeviceType");
            if (oldItem is object)
            {
                int val = (int)oldItem.Value;
                // Maps the oldest numbering onto DeviceTypes; for example, stored 7 becomes
                // DeviceTypes.Light and 13 becomes DeviceTypes.Switch. A number outside 0 to 16
                // keeps its raw int value, but the entry is still renamed below.
                switch (val)
                {
                    case 0:
                        oldItem.Value = DeviceTypes.AirConditioningUnit;
                        break;
                    case 1:
                        oldItem.Value = DeviceTypes.AirPurifier;
                        break;
                    case 2:
                        oldItem.Value = DeviceTypes.CoffeeMaker;
                        break;
                    case 3:
                        oldItem.Value = DeviceTypes.Dishwasher;
                        break;
                    case 4:
                        oldItem.Value = DeviceTypes.Dryer;
                        break;
                    case 5:
                        oldItem.Value = DeviceTypes.Fan;
                        break;
                    case 6:
                        oldItem.Value = DeviceTypes.Kettle;
                        break;
                    case 7:
                        oldItem.Value = DeviceTypes.Light;
                        break;
                    case 8:
                        oldItem.Value = DeviceTypes.Outlet;
                        break;
                    case 9:
                        oldItem.Value = DeviceTypes.Oven;
                        break;
                    case 10:
                        oldItem.Value = DeviceTypes.Refrigerator;
                        break;
                    case 11:
                        oldItem.Value = DeviceTypes.Scene;
                        break;
                    case 12:
                        oldItem.Value = DeviceTypes.Sprinkler;
                        break;
                    case 13:
                        oldItem.Value = DeviceTypes.Switch;
                        break;
                    case 14:
                        oldItem.Value = DeviceTypes.Thermostat;
                        break;
                    case 15:
                        oldItem.Value = DeviceTypes.Vacuum;
                        break;
                    case 16:
                        oldItem.Value = DeviceTypes.Washer;
                        break;
                }

                // The rename marks the entry as converted from the first scheme; this block runs
                // before the DeviceType2 lookup below.
                oldItem.Name = "DeviceType2";
            }

            // Handles entries stored under the second scheme, which is numbered 1 to 41. For
            // example, stored 22 becomes DeviceTypes.Light and 36 becomes DeviceTypes.Thermostat.
            var newItem = input.FirstOrDefault(x => x.Name == "DeviceType2");
            if (newItem is object)
            {
                int val = (int)newItem.Value;
                switch (val)
                {
                    case 1:
                        newItem.Value = DeviceTypes.AirFreshener;
                        break;
                    case 2:
                        newItem.Value = DeviceTypes.AirPurifier;
                        break;
                    case 3:
                        newItem.Value = DeviceTypes.Awning;
                        break;
                    case 4:
                        newItem.Value = DeviceTypes.Bathtub;
                        break;
                    case 5:
                        newItem.Value = DeviceTypes.Blinds;
                        break;
                    case 6:
                        newItem.Value = DeviceTypes.Boiler;
                        break;
                    case 7:
                        newItem.Value = DeviceTypes.CoffeeMaker;
                        break;
                    case 8:
                        newItem.Value = DeviceTypes.Curtain;
                        break;
                    case 9:
                        newItem.Value = DeviceTypes.Dehumidifier;
                        break;
                    case 10:
                        newItem.Value = DeviceTypes.Dishwasher;
                        break;
                    case 11:
                        newItem.Value = DeviceTypes.Door;
                        break;
                    case 12:
                        newItem.Value = DeviceTypes.Dryer;
                        break;
                    case 13:
                        newItem.Value = DeviceTypes.Fan;
                        break;
                    case 14:
                        newItem.Value = DeviceTypes.Faucet;
                        break;
                    case 15:
                        newItem.Value = DeviceTypes.Fireplace;
                        break;
                    case 16:
                        newItem.Value = DeviceTypes.GarageDoor;
                        break;
                    case 17:
                        newItem.Value = DeviceTypes.Gate;
                        break;
                    case 18:
                        newItem.Value = DeviceTypes.Heater;
                        break;
                    case 19:
                        newItem.Value = DeviceTypes.Hood;
                        break;
                    case 20:
                        newItem.Value = DeviceTypes.Humidifier;
                        break;
                    case 21:
                        newItem.Value = DeviceTypes.Kettle;
                        break;
                    case 22:
                        newItem.Value = DeviceTypes.Light;
                        break;
                    case 23:
                        newItem.Value = DeviceTypes.Lock;
                        break;
                    case 24:
                        newItem.Value = DeviceTypes.Mop;
                        break;
                    case 25:
                        newItem.Value = DeviceTypes.Microwave;
                        break;
                    case 26:
                        newItem.Value = DeviceTypes.Outlet;
                        break;
                    case 27:
                        newItem.Value = DeviceTypes.Oven;
                        break;
                    case 28:
                        newItem.Value = DeviceTypes.Pergola;
                        break;
                    case 29:
                        newItem.Value = DeviceTypes.Refrigerator;
                        break;
                    case 30:
                        newItem.Value = DeviceTypes.Scene;
                        break;
                    case 31:
                        newItem.Value = DeviceTypes.SecuritySystem;
                        break;
                    case 32:
                        newItem.Value = DeviceTypes.Shutter;
                        break;
                    case 33:
                        newItem.Value = DeviceTypes.Shower;
                        break;
                    case 34:
                        newItem.Value = DeviceTypes.Sprinkler;
                        break;
                    case 35:
                        newItem.Value = DeviceTypes.Switch;
                        break;
                    case 36:
                        newItem.Value = DeviceTypes.Thermostat;
                        break;
                    case 37:
                        newItem.Value = DeviceTypes.Vacuum;
                        break;
                    case 38:
                        newItem.Value = DeviceTypes.Valve;
                        break;
                    case 39:
                        newItem.Value = DeviceTypes.Washer;
                        break;
                    case 40:
                        newItem.Value = DeviceTypes.WaterHeater;
                        break;
                    case 41:
                        newItem.Value = DeviceTypes.Window;
                        break;
                }
                // The final name matches the DeviceType3 property name; values with no case, such
                // as 0, are carried over unchanged under that name.
                newItem.Name = "DeviceType3";
            }

            return input;
        }

        #endregion
    }
}
