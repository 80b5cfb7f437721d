/*
 * Publishes one building-automation reading as a smart-home SensorState trait. Eleven bindable
 * references cover the supported readings, but only the first non-empty one in a fixed order is
 * ever reported. GetAttributes advertises that sensor's name with either a unit or a list of
 * descriptive states, and GetStates reports its current raw value or state text; both walk the
 * same order. OnStart wires the references' change events: numeric ones go to the inherited
 * PropertyChanged handler, while descriptive and detection ones go to GenerateNotification, which
 * rebuilds a notification from current values and raises it on the owning device. OnStop detaches
 * the same handlers, and the trait accepts no commands.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.ValueTypes;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.References;
using SollaRex.Common.States;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// Holds one GoogleValue wrapper per supported reading; a reference counts as unused while its
    /// Empty flag is true, and IsSet, GetAttributes, GetStates and GetNotification all branch on
    /// those flags.
    /// </summary>
    [Serializable]
    public class SensorStateTrait : TraitBase
    {
        /// <summary>
        /// Creates every reference up front, so the Empty checks and event subscriptions elsewhere
        /// can run without null checks, even for readings the user never configures.
        /// </summary>
        public SensorStateTrait() : base()
        {
            AirQualityIndexReference = new GoogleValueInteger();
            AirQualityDescriptiveReference = new GoogleValueBOSEnum();
            CarbonMonoxideLevelReference = new GoogleValueInteger();
            CarbonMonoxideDescriptiveReference = new GoogleValueBOSEnum();
            CarbonDioxideLevelReference = new GoogleValueInteger();
            VolatileOrganicCompoundsReference = new GoogleValueInteger();
            PM25Reference = new GoogleValueDouble();
            PM10Reference = new GoogleValueDouble();
            SmokeDetectionReference = new GoogleValueBoolean();
            WaterLeakDetectionReference = new GoogleValueBoolean();
            RainDetectionReference = new GoogleValueBoolean();
        }

        /// <summary>
        /// Leaves the rebuilding of the references to the base deserialization constructor; no
        /// reference is created here.
        /// </summary>
        public SensorStateTrait(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// The filter lists the accepted source types as assembly-qualified names separated by
        /// semicolons.
        /// </summary>
        [SettingInfo(DisplayName = "Air Quality Index", Description = "Air quality index (AQI). [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger AirQualityIndexReference { get; set; }

        /// <summary>
        /// Only the enum values' texts are used later: GetAttributes lists every StatusValues text
        /// as an available state, and GetStates sends the current value's ToString.
        /// </summary>
        [SettingInfo(DisplayName = "Air Quality Descriptive", Description = "Descriptive air quality, which can be used for notificions on google supported devices. Supported values: healthy, moderate, unhealthy, unhealthy for sensitive groups, very unhealthy, hazardous, good, fair, poor, very poor, severe, unknown. [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public GoogleValueBOSEnum AirQualityDescriptiveReference { get; set; }

        [SettingInfo(DisplayName = "Carbon Monoxide Level", Description = "Carbon Monoxide level in parts per million (ppm). [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger CarbonMonoxideLevelReference { get; set; }

        [SettingInfo(DisplayName = "Carbon Monoxide Descriptive", Description = "Descriptive carbon monoxide level, which can be used for notificions on google supported devices. Supported values: carbon monoxide detected, high, no carbon monoxide detected, unknown. [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public GoogleValueBOSEnum CarbonMonoxideDescriptiveReference { get; set; }

        [SettingInfo(DisplayName = "Carbon Dioxide Level", Description = "Carbon Dioxide level in parts per million (ppm). [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger CarbonDioxideLevelReference { get; set; }

        [SettingInfo(DisplayName = "Volatile Organic Compounds", Description = "Volatile organic compounds (VOC) in parts per million (ppm). [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger VolatileOrganicCompoundsReference { get; set; }

        [SettingInfo(DisplayName = "PM2.5", Description = "Particulate Matter PM2.5 in micrograms per cubic meter (mcg/Cub m). [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib")]
        public GoogleValueDouble PM25Reference { get; set; }

        [SettingInfo(DisplayName = "PM10", Description = "Particulate Matter PM10 in micrograms per cubic meter (mcg/Cub m). [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib")]
        public GoogleValueDouble PM10Reference { get; set; }

        [SettingInfo(DisplayName = "Smoke Detection", Description = "True if smoke has been detected. [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean SmokeDetectionReference { get; set; }

        [SettingInfo(DisplayName = "Water Leak Detection", Description = "True if water leak has been detected. [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean WaterLeakDetectionReference { get; set; }

        [SettingInfo(DisplayName = "Rain Detection", Description = "True if rain has been detected. [Only one of those settings can be set.]", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean RainDetectionReference { get; set; }

        /// <summary>
        /// Attaches the handlers after base start-up. Numeric readings feed the inherited
        /// PropertyChanged handler. Descriptive and boolean readings also trigger
        /// GenerateNotification, because only these have state texts the assistant can announce.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // The eleven subscriptions must mirror the eleven removals in OnStop, or a stopped
            // trait keeps receiving change events and the same handler can be attached twice on a
            // restart.
            AirQualityIndexReference.PropertyChanged += PropertyChanged;
            AirQualityDescriptiveReference.PropertyChanged += GenerateNotification;
            CarbonMonoxideLevelReference.PropertyChanged += PropertyChanged;
            CarbonMonoxideDescriptiveReference.PropertyChanged += GenerateNotification;
            CarbonDioxideLevelReference.PropertyChanged += PropertyChanged;
            VolatileOrganicCompoundsReference.PropertyChanged += PropertyChanged;
            PM25Reference.PropertyChanged += PropertyChanged;
            PM10Reference.PropertyChanged += PropertyChanged;
            SmokeDetectionReference.PropertyChanged += GenerateNotification;
            WaterLeakDetectionReference.PropertyChanged += GenerateNotification;
            RainDetectionReference.PropertyChanged += GenerateNotification;
        }

        /// <summary>
        /// Removes exactly the handlers that OnStart added, each from the reference and event it
        /// was attached to.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            AirQualityIndexReference.PropertyChanged -= PropertyChanged;
            AirQualityDescriptiveReference.PropertyChanged -= GenerateNotification;
            CarbonMonoxideLevelReference.PropertyChanged -= PropertyChanged;
            CarbonMonoxideDescriptiveReference.PropertyChanged -= GenerateNotification;
            CarbonDioxideLevelReference.PropertyChanged -= PropertyChanged;
            VolatileOrganicCompoundsReference.PropertyChanged -= PropertyChanged;
            PM25Reference.PropertyChanged -= PropertyChanged;
            PM10Reference.PropertyChanged -= PropertyChanged;
            SmokeDetectionReference.PropertyChanged -= GenerateNotification;
            WaterLeakDetectionReference.PropertyChanged -= GenerateNotification;
            RainDetectionReference.PropertyChanged -= GenerateNotification;
        }

        /// <summary>
        /// Describes the supported sensor to the assistant. The else-if chain stops at the first
        /// non-empty reference, so sensorStatesSupported always holds at most one entry, even when
        /// several references are set. For example, with both PM25Reference and
        /// SmokeDetectionReference bound, only "PM2.5" with MICROGRAMS_PER_CUBIC_METER is
        /// advertised.
        /// </summary>
        public override void GetAttributes(GoogleDevice device)
        {
            // An unconfigured trait adds neither the trait name nor any attribute to the device.
            if (!IsSet()) return;
                        
            device.Traits.Add("action.devices.traits.SensorState");

            // The reading order here must match GetStates, so that the state reported belongs to
            // the sensor that was advertised.
            List<SensorCapabilities> sensors = new List<SensorCapabilities>();
            // Numeric branches set only NumericCapabilities with a unit string, and descriptive
            // branches set only DescriptiveCapabilities.
            if (!AirQualityIndexReference.Empty)
            {
                SensorCapabilities aqi = new SensorCapabilities();
                aqi.Name = "AirQuality";
                SensorNumericCapabilities aqiValue = new SensorNumericCapabilities();
                aqiValue.RawValueUnit = "AQI";
                aqi.NumericCapabilities = aqiValue;
                sensors.Add(aqi);
            }
            else if (!AirQualityDescriptiveReference.Empty)
            {
                SensorCapabilities aq = new SensorCapabilities();
                aq.Name = "AirQuality";
                SensorDescriptiveCapabilities aqDesc = new SensorDescriptiveCapabilities();
                // The available states are read from the enum currently held by the reference, so
                // every StatusValues text becomes an allowed state.
                aqDesc.AvailableStates = ((BOSEnum)AirQualityDescriptiveReference.Value).StatusValues.Select(x => x.Text).ToList();
                aq.DescriptiveCapabilities = aqDesc;
                sensors.Add(aq);
                // Only the descriptive and detection branches flag the device as able to receive
                // pushed notifications, matching the references that OnStart connects to
                // GenerateNotification.
                device.NotificationSupportedByAgent = true;
            }
            else if (!CarbonMonoxideLevelReference.Empty)
            {
                SensorCapabilities ComL = new SensorCapabilities();
                ComL.Name = "CarbonMonoxideLevel";
                SensorNumericCapabilities ComLValue = new SensorNumericCapabilities();
                ComLValue.RawValueUnit = "PARTS_PER_MILLION";
                ComL.NumericCapabilities = ComLValue;
                sensors.Add(ComL);
            }
            else if (!CarbonMonoxideDescriptiveReference.Empty)
            {
                SensorCapabilities ComL = new SensorCapabilities();
                ComL.Name = "CarbonMonoxideLevel";
                SensorDescriptiveCapabilities ComLDesc = new SensorDescriptiveCapabilities();
                ComLDesc.AvailableStates = ((BOSEnum)CarbonMonoxideDescriptiveReference.Value).StatusValues.Select(x => x.Text).ToList();
                ComL.DescriptiveCapabilities = ComLDesc;
                sensors.Add(ComL);
                device.NotificationSupportedByAgent = true;
            }
            else if (!CarbonDioxideLevelReference.Empty)
            {
                SensorCapabilities cdl = new SensorCapabilities();
                cdl.Name = "CarbonDioxideLevel";
                SensorNumericCapabilities cdlValue = new SensorNumericCapabilities();
                cdlValue.RawValueUnit = "PARTS_PER_MILLION";
                cdl.NumericCapabilities = cdlValue;
                sensors.Add(cdl);
            }
            else if (!VolatileOrganicCompoundsReference.Empty)
            {
                SensorCapabilities vocValue = new SensorCapabilities();
                vocValue.Name = "VolatileOrganicCompounds";
                SensorNumericCapabilities vocNum = new SensorNumericCapabilities();
                vocNum.RawValueUnit = "PARTS_PER_MILLION";
                vocValue.NumericCapabilities = vocNum;
                sensors.Add(vocValue);
            }
            else if (!PM25Reference.Empty)
            {
                SensorCapabilities pm25 = new SensorCapabilities();
                pm25.Name = "PM2.5";
                SensorNumericCapabilities pm25Cap = new SensorNumericCapabilities();
                pm25Cap.RawValueUnit = "MICROGRAMS_PER_CUBIC_METER";
                pm25.NumericCapabilities = pm25Cap;
                sensors.Add(pm25);
            }
            else if (!PM10Reference.Empty)
            {
                SensorCapabilities pm10 = new SensorCapabilities();
                pm10.Name = "PM10";
                SensorNumericCapabilities pm10Cap = new SensorNumericCapabilities();
                pm10Cap.RawValueUnit = "MICROGRAMS_PER_CUBIC_METER";
                pm10.NumericCapabilities = pm10Cap;
                sensors.Add(pm10);
            }
            else if (!SmokeDetectionReference.Empty)
            {
                SensorCapabilities sDetect = new SensorCapabilities();
                sDetect.Name = "SmokeLevel";
                SensorDescriptiveCapabilities sDetDesc = new SensorDescriptiveCapabilities();
                // These two texts must match exactly the strings that GetStates and
                // GetNotification produce for true and false.
                sDetDesc.AvailableStates = new List<string>() { "smoke detected", "no smoke detected" };
                sDetect.DescriptiveCapabilities = sDetDesc;
                sensors.Add(sDetect);
                device.NotificationSupportedByAgent = true;
            }
            else if (!WaterLeakDetectionReference.Empty)
            {
                SensorCapabilities wlDetect = new SensorCapabilities();
                wlDetect.Name = "WaterLeak";
                SensorDescriptiveCapabilities wlDetDesc = new SensorDescriptiveCapabilities();
                wlDetDesc.AvailableStates = new List<string>() { "leak", "no leak" };
                wlDetect.DescriptiveCapabilities = wlDetDesc;
                sensors.Add(wlDetect);
                device.NotificationSupportedByAgent = true;
            }
            else if (!RainDetectionReference.Empty)
            {
                SensorCapabilities RainDetect = new SensorCapabilities();
                RainDetect.Name = "RainDetection";
                SensorDescriptiveCapabilities RainDetDesc = new SensorDescriptiveCapabilities();
                RainDetDesc.AvailableStates = new List<string>() { "rain detected", "no rain detected" };
                RainDetect.DescriptiveCapabilities = RainDetDesc;
                sensors.Add(RainDetect);
                device.NotificationSupportedByAgent = true;
            }

            // Ignoring null values keeps the unused capabilities object, numeric or descriptive,
            // out of the serialized JSON.
            JsonSerializer json = new JsonSerializer();
            json.NullValueHandling = NullValueHandling.Ignore;
            device.AddAttribute("sensorStatesSupported", JToken.FromObject(sensors, json));
        }

        /// <summary>
        /// Writes the current reading under currentSensorStateData as a one-element array. It uses
        /// the same first-non-empty order as GetAttributes: numeric readings become a raw value,
        /// and descriptive and boolean ones become a state text.
        /// </summary>
        public override void GetStates(JObject jStates)
        {
            if (!IsSet()) return;

            // Each branch builds a fresh object and calls AddState once, so exactly one
            // currentSensorStateData entry is written per call.
            if (!AirQualityIndexReference.Empty)
            {
                CurrentSensorStateRaw aqi = new CurrentSensorStateRaw();
                aqi.Name = "AirQuality";
                // The boxed value from GetValue is unboxed to int for AQI, carbon monoxide, carbon
                // dioxide and VOC. The particulate branches unbox it to double instead.
                aqi.RawValue = (int)AirQualityIndexReference.GetValue();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateRaw[] { aqi }));
            }
            else if (!AirQualityDescriptiveReference.Empty)
            {
                CurrentSensorStateData aq = new CurrentSensorStateData();
                aq.Name = "AirQuality";
                // The state text is whatever the enum value's ToString returns, so it must equal
                // one of the StatusValues texts advertised in GetAttributes.
                aq.CurrentSensorState = AirQualityDescriptiveReference.GetValue().ToString();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateData[] { aq }));
            }
            else if (!CarbonMonoxideLevelReference.Empty)
            {
                CurrentSensorStateRaw ComL = new CurrentSensorStateRaw();
                ComL.Name = "CarbonMonoxideLevel";
                ComL.RawValue = (int)CarbonMonoxideLevelReference.GetValue();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateRaw[] { ComL }));
            }
            else if (!CarbonMonoxideDescriptiveReference.Empty)
            {
                CurrentSensorStateData ComL = new CurrentSensorStateData();
                ComL.Name = "CarbonMonoxideLevel";
                ComL.CurrentSensorState = CarbonMonoxideDescriptiveReference.GetValue().ToString();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateData[] { ComL }));
            }
            else if (!CarbonDioxideLevelReference.Empty)
            {
                CurrentSensorStateRaw cdl = new CurrentSensorStateRaw();
                cdl.Name = "CarbonDioxideLevel";
                cdl.RawValue = (int)CarbonDioxideLevelReference.GetValue();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateRaw[] { cdl }));
            }
            else if (!VolatileOrganicCompoundsReference.Empty)
            {
                CurrentSensorStateRaw voc = new CurrentSensorStateRaw();
                voc.Name = "VolatileOrganicCompounds";
                voc.RawValue = (int)VolatileOrganicCompoundsReference.GetValue();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateRaw[] { voc }));
            }
            else if (!PM25Reference.Empty)
            {
                CurrentSensorStateRaw pm25 = new CurrentSensorStateRaw();
                pm25.Name = "PM2.5";
                // RawValue accepts a double here, so fractional values such as 12.5 micrograms per
                // cubic meter are passed through unchanged.
                pm25.RawValue = (double)PM25Reference.GetValue();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateRaw[] { pm25 }));
            }
            else if (!PM10Reference.Empty)
            {
                CurrentSensorStateRaw pm10 = new CurrentSensorStateRaw();
                pm10.Name = "PM10";
                pm10.RawValue = (double)PM10Reference.GetValue();
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateRaw[] { pm10 }));
            }
            else if (!SmokeDetectionReference.Empty)
            {
                string state;
                // The boolean is turned into the assistant's state text: true gives "smoke
                // detected" and false gives "no smoke detected". The water-leak and rain branches
                // follow the same pattern with their own texts.
                if ((bool)SmokeDetectionReference.GetValue())
                    state = "smoke detected";
                else state = "no smoke detected";
                CurrentSensorStateData sDetect = new CurrentSensorStateData();
                sDetect.Name = "SmokeLevel";
                sDetect.CurrentSensorState = state;
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateData[] { sDetect }));
            }
            else if (!WaterLeakDetectionReference.Empty)
            {
                string state;
                if ((bool)WaterLeakDetectionReference.GetValue())
                    state = "leak";
                else state = "no leak";
                CurrentSensorStateData wlDetect = new CurrentSensorStateData();
                wlDetect.Name = "WaterLeak";
                wlDetect.CurrentSensorState = state;
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateData[] { wlDetect }));
            }
            else if (!RainDetectionReference.Empty)
            {
                string state;
                if ((bool)RainDetectionReference.GetValue())
                    state = "rain detected";
                else state = "no rain detected";
                CurrentSensorStateData RainDetect = new CurrentSensorStateData();
                RainDetect.Name = "RainDetection";
                RainDetect.CurrentSensorState = state;
                AddState(jStates, "currentSensorStateData", JToken.FromObject(new CurrentSensorStateData[] { RainDetect }));
            }
        }

        /// <summary>
        /// Returns true as soon as any one of the eleven references is non-empty. GetAttributes and
        /// GetStates both use it to skip all output for an unconfigured trait.
        /// </summary>
        public override bool IsSet()
        {
            if (AirQualityIndexReference.Empty && AirQualityDescriptiveReference.Empty && CarbonMonoxideLevelReference.Empty 
                && CarbonMonoxideDescriptiveReference.Empty && CarbonDioxideLevelReference.Empty && VolatileOrganicCompoundsReference.Empty 
                && PM25Reference.Empty && PM10Reference.Empty && SmokeDetectionReference.Empty 
                && WaterLeakDetectionReference.Empty && RainDetectionReference.Empty)
                return false;

            return true;
        }

        /// <summary>
        /// The sensor is read-only, so any command routed here changes nothing and is still
        /// reported as successful.
        /// </summary>
        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            // Not Implemented
            return ExecuteStateEnum.SUCCESS;
        }

        /// <summary>
        /// The trait declares no commands and returns null rather than an empty list.
        /// </summary>
        protected override List<string> SupportedCommands
        {
            get { return null; }
        }

        /// <summary>
        /// Builds the notification payload from current values rather than from the changed value.
        /// Only the five descriptive and boolean references are considered, in the same relative
        /// order as GetAttributes. Numeric references never produce a notification.
        /// </summary>
        private void GetNotification(JObject jStates)
        {
            /* Support only one notification format for now */
            string name = null;
            string state = null;
            // The first non-empty descriptive or boolean reference decides both the sensor name
            // and the state text. For example, with WaterLeakDetectionReference set to true, name
            // becomes "WaterLeak" and state becomes "leak".
            if (!AirQualityDescriptiveReference.Empty)
            {
                name = "AirQuality";
                state = AirQualityDescriptiveReference.GetValue().ToString();
            }
            else if (!CarbonMonoxideDescriptiveReference.Empty)
            {
                name = "CarbonMonoxideLevel";
                state = CarbonMonoxideDescriptiveReference.GetValue().ToString();
            }
            else if (!SmokeDetectionReference.Empty)
            {
                bool detectState = (bool)SmokeDetectionReference.GetValue();
                name = "SmokeLevel";
                if (detectState) state = "smoke detected";
                else state = "no smoke detected";
            }
            else if (!WaterLeakDetectionReference.Empty)
            {
                bool detectState = (bool)WaterLeakDetectionReference.GetValue();
                name = "WaterLeak";
                if (detectState) state = "leak";
                else state = "no leak";
            }
            else if (!RainDetectionReference.Empty)
            {
                bool detectState = (bool)RainDetectionReference.GetValue();
                name = "RainDetection";
                if (detectState) state = "rain detected";
                else state = "no rain detected";
            }

            // Nothing is added when none of the five references is set, which leaves name null, or
            // when an enum's text is empty. The caller relies on this to suppress the event.
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(state))
                return;

            SensorStateNotification notification = new SensorStateNotification();
            notification.Name = name;
            notification.CurrentSensorState = state;
            // The payload goes under the key SensorState, not currentSensorStateData, and holds a
            // single object rather than an array.
            AddState(jStates, "SensorState", JToken.FromObject(notification));
        }

        /// <summary>
        /// Handles change events from the descriptive and boolean references. The event arguments
        /// are ignored because GetNotification rereads every reference. A change on any of them
        /// therefore reports whichever reading wins the order, not necessarily the one that
        /// changed.
        /// </summary>
        private void GenerateNotification(string deviceName, string propertyName, object value)
        {
            // The response carries the host's ID, a notification object and no state, so the event
            // holds only the notification.
            DeviceInfo response = new DeviceInfo(Device.Host.ID);
            response.Notification = new JObject();
            response.State = null;
            GetNotification(response.Notification);

            // An empty notification object means GetNotification found nothing to report, so no
            // event is raised.
            if (response.Notification.Count <= 0)
                return;

            // Hands the finished notification to the owning device, which raises it as an event.
            Device.OnEvent(response);
        }
    }
}
