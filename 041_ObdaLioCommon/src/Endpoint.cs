/*
 * Publishes one device node to Alexa by combining many capability objects and handling the
 * requests and reports for them. OnCreate gives every capability property a fresh instance.
 * GetAvailableInterfaces keeps only the capabilities whose GetCapability is non-null, and that
 * filtered list drives three things: discovery (GetDiscoveryEndpoint), state reports, and
 * directive dispatch (HandleRequest). Value changes from proactively reported interfaces are
 * collected in a shared pending list and sent as one ChangeReport after a 2-second quiet period,
 * using a timer that OnInit creates and OnStop disposes. ConvertSettings rebuilds flat reference
 * settings into the capability objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using ObdaLio.Common;
using ObdaLio.Common.Common;
using ObdaLio.Common.Discovery;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Interfaces;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Obsolete;
using BOSCommon.References;
using BOSCommon.References.Common;

namespace ObdaLio
{
	/// <summary>
	/// A serializable node whose settings are a name, discovery metadata and one property per
	/// capability kind; the two private fields are runtime-only change-report state built in
	/// OnInit.
	/// </summary>
	[Serializable]
	[NodeInfo(DisplayName="Endpoint", Icon="Endpoint.svg", Info="Alexa endpoint node.", Parents="ObdaLio.Endpoints, ObdaLio; ObdaLio.EndpointsFolder, ObdaLio", SystemNode=false)]
	public class Endpoint : NodeBase, IConvertSettings
	{
		/// <summary>
		/// Pending properties for the next change report, with at most one entry per Namespace and
		/// Name pair; it is locked on itself because OnValueChanged and the timer callback can run
		/// on different threads.
		/// </summary>
		private List<AlexaProperty> mChangedProperties;

		/// <summary>
		/// One-shot debounce timer, restarted on every reported change, so a report goes out 2 s
		/// after the last change in a burst.
		/// </summary>
		private Timer mChangeReportDelayTimer;

		/// <summary>
		/// Read-only and derived by GetName; OnInit and Rename recompute it and push it to the host
		/// so the shown value stays in sync.
		/// </summary>
		[NodeSetting(DisplayName="Name", ReadOnly=true)]
		public string Name { get; set; }

		[NodeSetting(Description="The name used by the customer to identify the device. This value cannot exceed 128 characters and should not contain special characters or punctuation.")]
		public string DisplayName { get; set; }

		/// <summary>
		/// GetDiscoveryEndpoint writes a default text back here when the value is blank, so this
		/// setting can change during discovery.
		/// </summary>
		[NodeSetting(Description="A human-readable description of the device. This value cannot exceed 128 characters. The description should contain the manufacturer name or how the device is connected. This value is required.")]
		public string Description { get; set; }

		/// <summary>
		/// Hidden; OnCreate sets a fixed value, and it is sent unchanged as the discovery
		/// manufacturer.
		/// </summary>
		[NodeSetting(Hidden=true)]
		public string Manufacturer { get; set; }

		/// <summary>
		/// Sent as the only entry of the discovery display-category list; OnCreate defaults it to
		/// OTHER.
		/// </summary>
		[NodeSetting(DisplayName="Alexa Display Category", Description="Indicates how the device should display in the Alexa app. The specified category determines the icon and device details displayed in the Alexa app.")]
		public AlexaDisplayCategory DisplayCategory { get; set; }

		/// <summary>
		/// Every capability property below must be non-null, because GetAvailableInterfaces calls
		/// GetCapability on each one without a null check; OnCreate and ConvertSettings are what
		/// fill them.
		/// </summary>
		[NodeSetting(DisplayName="Brightness Controller", Category="Device")]
		public AlexaBrightnessController BrightnessController { get; set; }

		[NodeSetting(DisplayName="Channel Controller", Category="Device")]
		public AlexaChannelController ChannelController { get; set; }

		[NodeSetting(DisplayName="Color Controller", Category="Device")]
		public AlexaColorController ColorController { get; set; }

		[NodeSetting(DisplayName="Color Temperature Controller", Category="Device")]
		public AlexaColorTemperatureController ColorTemperatureController { get; set; }

		[NodeSetting(DisplayName="Contact Sensor", Category="Device")]
		public AlexaContactSensor ContactSensor { get; set; }

		[NodeSetting(DisplayName="Doorbell Event", Category="Device")]
		public AlexaDoorbellEventSource DoorbellEventSource { get; set; }

		[NodeSetting(DisplayName="Endpoint Health", Category="Device")]
		public AlexaEndpointHealth EndpointHealth { get; set; }

		[NodeSetting(DisplayName="Equalizer Controller", Category="Device")]
		public AlexaEqualizerController EqualizerController { get; set; }

		[NodeSetting(DisplayName="Event Detection Sensor", Category="Device")]
		public AlexaEventDetectionSensor EventDetectionSensor { get; set; }

		[NodeSetting(DisplayName="Input Controller", Category="Device")]
		public AlexaInputController InputController { get; set; }

		[NodeSetting(DisplayName="Lock Controller", Category="Device")]
		public AlexaLockController LockController { get; set; }

		[NodeSetting(DisplayName="Mode Controller", Category="Device")]
		public AlexaModeController ModeController { get; set; }

		[NodeSetting(DisplayName="Motion Sensor", Category="Device")]
		public AlexaMotionSensor MotionSensor { get; set; }

		[NodeSetting(DisplayName="Percentage Controller", Category="Device")]
		public AlexaPercentageController PercentageController { get; set; }

		[NodeSetting(DisplayName="Playback Controller", Category="Device")]
		public AlexaPlaybackController PlaybackController { get; set; }

		[NodeSetting(DisplayName="Power Controller", Category="Device")]
		public AlexaPowerController PowerController { get; set; }

		[NodeSetting(DisplayName="Power Level Controller", Category="Device")]
		public AlexaPowerLevelController PowerLevelController { get; set; }

		[NodeSetting(DisplayName="Range Controller", Category="Device")]
		public AlexaRangeController RangeController { get; set; }

		[NodeSetting(DisplayName="Scene Controller", Category="Device")]
		public AlexaSceneController SceneController { get; set; }

		[NodeSetting(DisplayName="Security Panel Controller", Category="Device")]
		public AlexaSecurityPanelController SecurityPanelController { get; set; }

		[NodeSetting(DisplayName="Speaker", Category="Device")]
		public AlexaSpeaker AlexaSpeaker { get; set; }

		[NodeSetting(DisplayName="Temperature Sensor", Category="Device")]
		public AlexaTemperatureSensor TemperatureSensor { get; set; }

		[NodeSetting(DisplayName="Thermostat Controller", Category="Device")]
		public AlexaThermostatController ThermostatController { get; set; }

		/// <summary>
		/// Sets nothing itself; a new node gets its defaults in OnCreate and its runtime state in
		/// OnInit.
		/// </summary>
		public Endpoint()
		{
		}

		/// <summary>
		/// Deserialization path; it only forwards to the base, and the timer and pending list are
		/// still created later in OnInit.
		/// </summary>
		public Endpoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
		{
		}

		/// <summary>
		/// Defaults for a newly created node: an OTHER category, fixed manufacturer and description
		/// texts, and an instance for every capability, so the unchecked GetCapability calls in
		/// GetAvailableInterfaces have a target.
		/// </summary>
		protected override void OnCreate()
		{
			base.OnCreate();
			DisplayCategory = AlexaDisplayCategory.OTHER;
			Manufacturer = "bOS";
			Description = "Connected via bOS";
			PowerController = new AlexaPowerController();
			PowerLevelController = new AlexaPowerLevelController();
			BrightnessController = new AlexaBrightnessController();
			ColorController = new AlexaColorController();
			ColorTemperatureController = new AlexaColorTemperatureController();
			EndpointHealth = new AlexaEndpointHealth();
			LockController = new AlexaLockController();
			PercentageController = new AlexaPercentageController();
			TemperatureSensor = new AlexaTemperatureSensor();
			InputController = new AlexaInputController();
			PlaybackController = new AlexaPlaybackController();
			AlexaSpeaker = new AlexaSpeaker();
			ThermostatController = new AlexaThermostatController();
			SceneController = new AlexaSceneController();
			ChannelController = new AlexaChannelController();
			ContactSensor = new AlexaContactSensor();
			DoorbellEventSource = new AlexaDoorbellEventSource();
			EqualizerController = new AlexaEqualizerController();
			EventDetectionSensor = new AlexaEventDetectionSensor();
			ModeController = new AlexaModeController();
			MotionSensor = new AlexaMotionSensor();
			RangeController = new AlexaRangeController();
			SecurityPanelController = new AlexaSecurityPanelController();
		}

		/// <summary>
		/// Builds a new list in a fixed order; a capability is included only when its GetCapability
		/// returns non-null, so an unconfigured controller is left out. This order is the order of
		/// discovery capabilities and of state-report properties, and the list is empty when
		/// nothing is configured.
		/// </summary>
		public List<AlexaCapabilityInterface> GetAvailableInterfaces()
		{
			var availableInterfaces = new List<AlexaCapabilityInterface>();
			if (BrightnessController.GetCapability() != null)
			{
				availableInterfaces.Add(BrightnessController);
			}
			if (ColorController.GetCapability() != null)
			{
				availableInterfaces.Add(ColorController);
			}
			if (ColorTemperatureController.GetCapability() != null)
			{
				availableInterfaces.Add(ColorTemperatureController);
			}
			if (EndpointHealth.GetCapability() != null)
			{
				availableInterfaces.Add(EndpointHealth);
			}
			if (InputController.GetCapability() != null)
			{
				availableInterfaces.Add(InputController);
			}
			if (LockController.GetCapability() != null)
			{
				availableInterfaces.Add(LockController);
			}
			if (PercentageController.GetCapability() != null)
			{
				availableInterfaces.Add(PercentageController);
			}
			if (PlaybackController.GetCapability() != null)
			{
				availableInterfaces.Add(PlaybackController);
			}
			if (PowerController.GetCapability() != null)
			{
				availableInterfaces.Add(PowerController);
			}
			if (PowerLevelController.GetCapability() != null)
			{
				availableInterfaces.Add(PowerLevelController);
			}
			if (SceneController.GetCapability() != null)
			{
				availableInterfaces.Add(SceneController);
			}
			if (AlexaSpeaker.GetCapability() != null)
			{
				availableInterfaces.Add(AlexaSpeaker);
			}
			if (TemperatureSensor.GetCapability() != null)
			{
				availableInterfaces.Add(TemperatureSensor);
			}
			if (ThermostatController.GetCapability() != null)
			{
				availableInterfaces.Add(ThermostatController);
			}
			if (ChannelController.GetCapability() != null)
			{
				availableInterfaces.Add(ChannelController);
			}
			if (ContactSensor.GetCapability() != null)
			{
				availableInterfaces.Add(ContactSensor);
			}
			if (DoorbellEventSource.GetCapability() != null)
			{
				availableInterfaces.Add(DoorbellEventSource);
			}
			if (EqualizerController.GetCapability() != null)
			{
				availableInterfaces.Add(EqualizerController);
			}
			if (EventDetectionSensor.GetCapability() != null)
			{
				availableInterfaces.Add(EventDetectionSensor);
			}
			if (ModeController.GetCapability() != null)
			{
				availableInterfaces.Add(ModeController);
			}
			if (MotionSensor.GetCapability() != null)
			{
				availableInterfaces.Add(MotionSensor);
			}
			if (RangeController.GetCapability() != null)
			{
				availableInterfaces.Add(RangeController);
			}
			if (SecurityPanelController.GetCapability() != null)
			{
				availableInterfaces.Add(SecurityPanelController);
			}
			return availableInterfaces;
		}

		/// <summary>
		/// Runs before any change reporting: it recomputes Name, then creates the pending list and
		/// timer that OnValueChanged and OnChangeReportDelay depend on.
		/// </summary>
		protected override void OnInit()
		{
			base.OnInit();
			Name = GetName();
			this.Host.PropertyChanged("Name", Name);
			mChangedProperties = new List<AlexaProperty>();
			// AutoReset false makes it fire once per Start. Example: changes at 0 s, 1 s and 1.5 s
			// restart it each time, so a single report goes out at 3.5 s.
			mChangeReportDelayTimer = new Timer(2000.0)
			{
				AutoReset = false
			};
			mChangeReportDelayTimer.Elapsed += OnChangeReportDelay;
		}

		/// <summary>
		/// Tears down the timer so no report fires after stopping; the null check lets a repeated
		/// OnStop pass. OnValueChanged needs the timer again, so it relies on OnInit having run
		/// since the last OnStop.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();
			if (mChangeReportDelayTimer != null)
			{
				mChangeReportDelayTimer.Elapsed -= OnChangeReportDelay;
				mChangeReportDelayTimer.Stop();
				mChangeReportDelayTimer.Dispose();
				mChangeReportDelayTimer = null;
			}
		}

		/// <summary>
		/// Name comes from DisplayName when that is set, so a rename only changes the published
		/// Name while DisplayName is empty.
		/// </summary>
		public override void Rename()
		{
			base.Rename();
			Name = GetName();
			this.Host.PropertyChanged("Name", Name);
		}

		/// <summary>
		/// Builds the discovery record, using the host ID as the endpoint identifier. Example: with
		/// only PowerController configured, the capabilities are that controller's entry followed
		/// by the base "Alexa" entry; with nothing configured, the list stays empty and gets no
		/// "Alexa" entry.
		/// </summary>
		public DiscoveryEndpoint GetDiscoveryEndpoint()
		{
			var capabilities = new List<AlexaCapability>();
			var capabilityInterfaces = GetAvailableInterfaces();
			foreach (var ci in capabilityInterfaces)
			{
				capabilities.Add(ci.GetCapability());
			}
			// The base "Alexa" capability, with no properties, is appended last and only when at
			// least one real capability exists.
			if (capabilities.Count > 0)
			{
				var alexaInterface = new AlexaCapability("Alexa")
				{
					Properties = null
				};
				capabilities.Add(alexaInterface);
			}
			// A blank or whitespace-only description is replaced and persisted through the host
			// before the record is built, so discovery always sends a non-blank text.
			if (string.IsNullOrWhiteSpace(Description))
			{
				Description = "Connected via bOS";
				this.Host.PropertyChanged("Description", Description);
			}
			var displayCategories = new List<AlexaDisplayCategory>()
			{
				DisplayCategory
			};
			return new DiscoveryEndpoint(this.Host.ID, Manufacturer, Name, Description, displayCategories, capabilities);
		}

		/// <summary>
		/// Exact, case-sensitive match on namespace "Alexa" and name "ReportState" selects the
		/// state report; every other request goes through namespace-based dispatch.
		/// </summary>
		public AlexaResponse HandleRequest(AlexaRequest request)
		{
			if (request.Directive.Header.Namespace == "Alexa" &&
				request.Directive.Header.Name == "ReportState")
			{
				return GetReportState(request);
			}
			return HandleDirective(request);
		}

		/// <summary>
		/// Called when a capability value changes. It is ignored unless that interface is
		/// proactively reported. An existing pending entry with the same Namespace and Name has its
		/// value updated in place, which keeps at most one match so SingleOrDefault never sees two.
		/// Otherwise the given property object itself is stored. Example: brightness 10, 20, 30
		/// within 2 s leaves one entry holding 30.
		/// </summary>
		public void OnValueChanged(AlexaProperty property, AlexaCapabilityInterface capabilityInterface)
		{
			if (!capabilityInterface.ProactivelyReported)
			{
				return;
			}
			lock (mChangedProperties)
			{
				var newProp = mChangedProperties.SingleOrDefault(x => x.Namespace == property.Namespace && x.Name == property.Name);
				if (newProp != null)
				{
					newProp.UpdateValue(property.Value);
				}
				else
				{
					mChangedProperties.Add(property);
				}
			}
			// Stop followed by Start restarts the full 2000 ms interval instead of letting an
			// earlier countdown finish.
			mChangeReportDelayTimer.Stop();
			mChangeReportDelayTimer.Start();
		}

		/// <summary>
		/// Events are not debounced: an EventReport is built and passed at once to the host's
		/// "SendAlexaReport" function, the same route that change reports use.
		/// </summary>
		public void OnAlexaEvent(string nameSpace, string name, string cause)
		{
			var eventReport = new EventReport(this, nameSpace, name, cause);
			this.Host.UsersHost.CallFunction("SendAlexaReport", new object[]
			{
				eventReport
			});
		}

		/// <summary>
		/// Answers ReportState with the properties of every available interface, in
		/// GetAvailableInterfaces order, whether or not the interface is proactively reported; the
		/// response is named StateReport in the "Alexa" namespace.
		/// </summary>
		private AlexaResponse GetReportState(AlexaRequest request)
		{
			var properties = new List<AlexaProperty>();
			var interfaces = GetAvailableInterfaces();
			foreach (var ci in interfaces)
			{
				properties.AddRange(ci.GetProperties());
			}
			var response = AlexaResponseHelper.CreateAlexaResponse(request.Directive, "StateReport", "Alexa");
			response.Context.Properties = properties;
			return response;
		}

		/// <summary>
		/// Routes a directive to the available interface whose InterfaceName equals the request
		/// namespace. An unconfigured interface is absent from the list, so its directives get an
		/// INVALID_DIRECTIVE error with "Unsupported namespace."
		/// </summary>
		private AlexaResponse HandleDirective(AlexaRequest request)
		{
			var capabilityInterfaces = GetAvailableInterfaces();
			var capabilityInterface = capabilityInterfaces.SingleOrDefault(x => x.InterfaceName == request.Directive.Header.Namespace);
			if (capabilityInterface == null)
			{
				return AlexaErrorResponseHelper.CreateErrorResponse(request.Directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Unsupported namespace.");
			}
			return capabilityInterface.HandleDirective(request.Directive);
		}

		/// <summary>
		/// Timer callback on a pool thread. The pending list is copied and cleared under the lock,
		/// so changes that arrive while the report is being sent go into the next report, and the
		/// send itself runs outside the lock.
		/// </summary>
		private void OnChangeReportDelay(object sender, ElapsedEventArgs e)
		{
			ChangeReport report;
			lock (mChangedProperties)
			{
				report = new ChangeReport(this, new List<AlexaProperty>(mChangedProperties));
				mChangedProperties.Clear();
			}
			this.Host.UsersHost.CallFunction("SendAlexaReport", new object[]
			{
				report
			});
		}

		/// <summary>
		/// Uses IsNullOrEmpty, so a whitespace-only DisplayName such as "  " is returned as the
		/// name; only null or "" falls back to the host's name.
		/// </summary>
		private string GetName()
		{
			if (!string.IsNullOrEmpty(DisplayName))
			{
				return DisplayName;
			}
			return this.Host.Name;
		}

		/// <summary>
		/// Rebuilds capability-object settings from flat reference settings. Each lookup takes the
		/// first entry with that name and skips it unless its Value casts to the expected reference
		/// type. Only ObjectName and PropertyName are copied into the new typed property. New
		/// entries are appended to the same list and the old entries stay in it.
		/// </summary>
		public List<NodeSettingData> ConvertSettings(List<NodeSettingData> input)
		{
			var powerReference = input.FirstOrDefault(x => x.Name == "PowerReference")?.Value as ValueReference;
			if (powerReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "PowerController",
					Value = new AlexaPowerController
					{
						PowerReference = new AlexaPowerStateProperty
						{
							ObjectName = powerReference.ObjectName,
							PropertyName = powerReference.PropertyName
						}
					},
					ValueType = typeof(AlexaPowerController)
				});
			}
			var powerLevelReference = input.FirstOrDefault(x => x.Name == "PowerLevelReference")?.Value as ValueReference;
			if (powerLevelReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "PowerLevelController",
					Value = new AlexaPowerLevelController
					{
						PowerLevelReference = new AlexaIntegerProperty
						{
							ObjectName = powerLevelReference.ObjectName,
							PropertyName = powerLevelReference.PropertyName
						}
					},
					ValueType = typeof(AlexaPowerLevelController)
				});
			}
			var brightnessReference = input.FirstOrDefault(x => x.Name == "BrightnessReference")?.Value as ValueReference;
			if (brightnessReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "BrightnessController",
					Value = new AlexaBrightnessController
					{
						BrightnessReference = new AlexaIntegerProperty
						{
							ObjectName = brightnessReference.ObjectName,
							PropertyName = brightnessReference.PropertyName
						}
					},
					ValueType = typeof(AlexaBrightnessController)
				});
			}
			var colorReference = input.FirstOrDefault(x => x.Name == "ColorReference")?.Value as ValueReference;
			if (colorReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "ColorController",
					Value = new AlexaColorController
					{
						ColorReference = new AlexaColorProperty
						{
							ObjectName = colorReference.ObjectName,
							PropertyName = colorReference.PropertyName
						}
					},
					ValueType = typeof(AlexaColorController)
				});
			}
			var colorTemperatureReference = input.FirstOrDefault(x => x.Name == "ColorTemperatureReference")?.Value as ValueReference;
			if (colorTemperatureReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "ColorTemperatureController",
					Value = new AlexaColorTemperatureController
					{
						ColorTemperatureReference = new AlexaIntegerProperty
						{
							ObjectName = colorTemperatureReference.ObjectName,
							PropertyName = colorTemperatureReference.PropertyName
						}
					},
					ValueType = typeof(AlexaColorTemperatureController)
				});
			}
			var endpointHealthReference = input.FirstOrDefault(x => x.Name == "EndpointHealthReference")?.Value as ValueReference;
			if (endpointHealthReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "EndpointHealth",
					Value = new AlexaEndpointHealth
					{
						EndpointHealthReference = new AlexaConnectivityProperty
						{
							ObjectName = endpointHealthReference.ObjectName,
							PropertyName = endpointHealthReference.PropertyName
						}
					},
					ValueType = typeof(AlexaEndpointHealth)
				});
			}
			var lockReference = input.FirstOrDefault(x => x.Name == "LockReference")?.Value as ValueReference;
			if (lockReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "LockController",
					Value = new AlexaLockController
					{
						LockReference = new AlexaLockStateProperty
						{
							ObjectName = lockReference.ObjectName,
							PropertyName = lockReference.PropertyName
						}
					},
					ValueType = typeof(AlexaLockController)
				});
			}
			var percentageReference = input.FirstOrDefault(x => x.Name == "PercentageReference")?.Value as ValueReference;
			if (percentageReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "PercentageController",
					Value = new AlexaPercentageController
					{
						PercentageReference = new AlexaIntegerProperty
						{
							ObjectName = percentageReference.ObjectName,
							PropertyName = percentageReference.PropertyName
						}
					},
					ValueType = typeof(AlexaPercentageController)
				});
			}
			var temperatureSensorReference = input.FirstOrDefault(x => x.Name == "TemperatureSensorReference")?.Value as ValueReference;
			if (temperatureSensorReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "TemperatureSensor",
					Value = new AlexaTemperatureSensor
					{
						TemperatureSensorReference = new AlexaTemperatureProperty
						{
							ObjectName = temperatureSensorReference.ObjectName,
							PropertyName = temperatureSensorReference.PropertyName
						}
					},
					ValueType = typeof(AlexaTemperatureSensor)
				});
			}
			var inputReference = input.FirstOrDefault(x => x.Name == "InputReference")?.Value as ValueReference;
			if (inputReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "InputController",
					Value = new AlexaInputController
					{
						InputReference = new AlexaBOSEnumProperty
						{
							ObjectName = inputReference.ObjectName,
							PropertyName = inputReference.PropertyName
						}
					},
					ValueType = typeof(AlexaInputController)
				});
			}
			// Playback needs only PlayReference; each other function reference is looked up on its
			// own and stays null when absent or of another type.
			var playReference = input.FirstOrDefault(x => x.Name == "PlayReference")?.Value as FunctionReference;
			if (playReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "PlaybackController",
					Value = new AlexaPlaybackController
					{
						PlayReference = playReference,
						PauseReference = input.FirstOrDefault(x => x.Name == "PauseReference")?.Value as FunctionReference,
						StopReference = input.FirstOrDefault(x => x.Name == "StopReference")?.Value as FunctionReference,
						StartOverReference = input.FirstOrDefault(x => x.Name == "StartOverReference")?.Value as FunctionReference,
						PreviousReference = input.FirstOrDefault(x => x.Name == "PreviousReference")?.Value as FunctionReference,
						NextReference = input.FirstOrDefault(x => x.Name == "NextReference")?.Value as FunctionReference,
						FastForwardReference = input.FirstOrDefault(x => x.Name == "FastForwardReference")?.Value as FunctionReference,
						RewindReference = input.FirstOrDefault(x => x.Name == "RewindReference")?.Value as FunctionReference,
					},
					ValueType = typeof(AlexaPlaybackController)
				});
			}
			// The speaker needs both references: a volume reference without a mute reference adds
			// no AlexaSpeaker entry.
			var volumeReference = input.FirstOrDefault(x => x.Name == "VolumeReference")?.Value as ValueReference;
			if (volumeReference != null)
			{
				var muteReference = input.FirstOrDefault(x => x.Name == "MuteReference")?.Value as ValueReference;
				if (muteReference != null)
				{
					input.Add(new NodeSettingData
					{
						Name = "AlexaSpeaker",
						Value = new AlexaSpeaker
						{
							VolumeReference = new AlexaIntegerProperty
							{
								ObjectName = volumeReference.ObjectName,
								PropertyName = volumeReference.PropertyName
							},
							MuteReference = new AlexaBooleanProperty
							{
								ObjectName = muteReference.ObjectName,
								PropertyName = muteReference.PropertyName
							}
						},
						ValueType = typeof(AlexaSpeaker)
					});
				}
			}
			// The thermostat needs all four references: target, lower and upper setpoints plus
			// mode. If any one is missing, no ThermostatController entry is added, and none of the
			// three setpoints is carried over.
			var targetSetpointReference = input.FirstOrDefault(x => x.Name == "TargetSetpointReference")?.Value as ValueReference;
			if (targetSetpointReference != null)
			{
				var lowerSetpointReference = input.FirstOrDefault(x => x.Name == "LowerSetpointReference")?.Value as ValueReference;
				if (lowerSetpointReference != null)
				{
					var upperSetpointReference = input.FirstOrDefault(x => x.Name == "UpperSetpointReference")?.Value as ValueReference;
					if (upperSetpointReference != null)
					{
						var modeReference = input.FirstOrDefault(x => x.Name == "ThermostatModeReference")?.Value as ValueReference;
						if (modeReference != null)
						{
							input.Add(new NodeSettingData
							{
								Name = "ThermostatController",
								Value = new AlexaThermostatController
								{
									TargetSetpointReference = new AlexaTemperatureProperty
									{
										ObjectName = targetSetpointReference.ObjectName,
										PropertyName = targetSetpointReference.PropertyName
									},
									LowerSetpointReference = new AlexaTemperatureProperty
									{
										ObjectName = lowerSetpointReference.ObjectName,
										PropertyName = lowerSetpointReference.PropertyName
									},
									UpperSetpointReference = new AlexaTemperatureProperty
									{
										ObjectName = upperSetpointReference.ObjectName,
										PropertyName = upperSetpointReference.PropertyName
									},
									ThermostatModeReference = new AlexaStringProperty
									{
										ObjectName = modeReference.ObjectName,
										PropertyName = modeReference.PropertyName
									}
								},
								ValueType = typeof(AlexaThermostatController)
							});
						}
					}
				}
			}
			// The scene FunctionReference object is passed through as is, without copying into a
			// new property type.
			var sceneReference = input.FirstOrDefault(x => x.Name == "SceneReference")?.Value as FunctionReference;
			if (sceneReference != null)
			{
				input.Add(new NodeSettingData
				{
					Name = "SceneController",
					Value = new AlexaSceneController
					{
						SceneReference = sceneReference
					},
					ValueType = typeof(AlexaSceneController)
				});
			}
			// Returns the input list instance itself, with the converted entries after the
			// original ones.
			return input;
		}
	}
}
