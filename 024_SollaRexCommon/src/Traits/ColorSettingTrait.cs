/*
 * Exposes an RGB color reference and a color temperature reference, either or both, as the
 * ColorSetting trait. Only bound references appear in the attributes. Because one color state is
 * reported at a time, IsRGBMode records which reference changed last: each reference's own change
 * handler flips the flag and notifies the device. GetStates falls back to the other reference when
 * the flagged one is unbound, and FulfillCommand writes an RGB value, a temperature or both,
 * depending on the keys in the request.
 */
using BOSCommon.Drawing;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.Helpers;
using SollaRex.Common.States;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// Sets and Controls a device's color levels and color temperatures.
    /// GoogleHome Name: ColorSetting
    /// Command: ColorAbsolute
    /// Attributes: colorModel: "rgb", colorTemperatureRange: Minimum and maximum temperature supported by the light, in Kelvin
    /// States: color: color in "spectrumRGB" integer color value in hexadecimal, (or) "temperature" color temperature in Kelvin
    /// </summary>
    [Serializable]
    public class ColorSettingTrait : TraitBase
    {
        /// <summary>
        /// 
        /// </summary>
        public ColorSettingTrait()
        {
            ColorRGBReference = new References.GoogleValueRGB();
            ColorTemperatureReference = new References.GoogleValueInteger();
            // The default advertised range is 2000 to 9000 K; these limits are only reported in
            // colorTemperatureRange and are not checked against incoming temperatures here.
            ColorTemperatureMin = 2000;
            ColorTemperatureMax = 9000;
            // Starting in RGB mode means a device with both references bound reports its RGB color
            // until a temperature change arrives.
            IsRGBMode = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public ColorSettingTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        /// <summary>
        /// This trait applies to devices that can change color.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "RGB Color", Category = "RGB Color", Description = "This trait applies to devices that can change color.", ObjectReferenceTypeFilter = "BOSCommon.Drawing.Color, BOSCommon")]
        public References.GoogleValueRGB ColorRGBReference { get; set; }
        /// <summary>
        /// This trait belongs to any devices that is able to set color temperature.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Color Temperature", Category = "Color Temperature", Description = "This trait belongs to any devices that is able to set color temperature.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueInteger ColorTemperatureReference { get; set; }
        /// <summary>
        /// Minimum temperature supported by the light, in Kelvin.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Color Temperature Min (K)", Category = "Color Temperature", Description = "Minimum temperature supported by the light, in Kelvin.")]
        public int ColorTemperatureMin { get; set; }
        /// <summary>
        /// Maximum temperature supported by the light, in Kelvin.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Color Temperature Max (K)", Category = "Color Temperature", Description = "Maximum temperature supported by the light, in Kelvin.")]
        public int ColorTemperatureMax { get; set; }

        /// <summary>
        /// true = device is in RGB mode; false = device is in color temperature mode
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "RGBMode", Description = "true = device is in RGB mode; false = device is in color temperature mode", ReadOnly = true)]
        public bool IsRGBMode { get; set; }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // Dedicated handlers are used instead of the inherited PropertyChanged, because a
            // change must also switch which color is reported.
            ColorRGBReference.PropertyChanged += ColorReference_PropertyChanged;
            ColorTemperatureReference.PropertyChanged += ColorTemperatureReference_PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            ColorRGBReference.PropertyChanged -= ColorReference_PropertyChanged;
            ColorTemperatureReference.PropertyChanged -= ColorTemperatureReference_PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="device"></param>
        public override void GetAttributes(SollaRex.Common.Data.GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }
            device.Traits.Add("action.devices.traits.ColorSetting");
            // colorModel "rgb" is added only with a bound RGB reference, so a temperature-only
            // light advertises just its range.
            if (!ColorRGBReference.Empty)
            {
                //colorModel: "rgb" or "hsv"; rgb by default
                device.Attributes.Add("colorModel", "rgb");
            }
            if (!ColorTemperatureReference.Empty)
            {
                var colorTempRange = new ColorTemperatureRange(ColorTemperatureMin, ColorTemperatureMax);
                device.Attributes.Add("colorTemperatureRange", Newtonsoft.Json.Linq.JToken.FromObject(colorTempRange));
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jStates"></param>
        public override void GetStates(Newtonsoft.Json.Linq.JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }

            // These two checks keep the flag pointing at a bound reference: with RGB unbound and
            // temperature bound, a true flag becomes false. IsSet guarantees one is bound, so the
            // second check never undoes the first, and the corrected flag is kept.
            if(IsRGBMode && ColorRGBReference.Empty)
            {
                IsRGBMode = false;
            }

            if(!IsRGBMode && ColorTemperatureReference.Empty)
            {
                IsRGBMode = true;
            }

            Newtonsoft.Json.Linq.JToken colorTemp;
            if (IsRGBMode)
            {
                // The RGB value is turned into its JSON object form by JObjectConvert.
                colorTemp = Newtonsoft.Json.Linq.JToken.FromObject(JObjectConvert.GetJObject(ColorRGBReference.GetValue()));
            }
            else
            {
                // The temperature is wrapped in a GoogleColor before conversion, so both modes
                // report under the same color key.
                colorTemp = Newtonsoft.Json.Linq.JToken.FromObject(JObjectConvert.GetJObject(new GoogleColor((int)ColorTemperatureReference.GetValue())));
            }

            AddState(jStates, "color", colorTemp);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool IsSet()
        {
            if (ColorRGBReference.Empty && ColorTemperatureReference.Empty)
                return false;
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="command"></param>
        /// <param name="jStates"></param>
        /// <returns></returns>
        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, Newtonsoft.Json.Linq.JObject jStates)
        {
            if (command.Command == "action.devices.commands.ColorAbsolute")
            {
                var comColor = command.Params["color"].ToObject<Newtonsoft.Json.Linq.JObject>();
                // spectrumRGB and temperature are handled independently; a request carrying both
                // writes both references, and one with neither changes nothing yet returns
                // success.
                var spectrum = comColor.ContainsKey("spectrumRGB");
                if (spectrum)
                {
                    var color = new GoogleColor();
                    // The integer spectrum value is loaded into a GoogleColor, whose GetColor
                    // result is what the RGB reference receives.
                    color.SpectrumRGB = (int)comColor["spectrumRGB"];
                    ColorRGBReference.SetReferenceValue(color.GetColor());
                }
                var hasTemperature = comColor.ContainsKey("temperature");
                if (hasTemperature)
                {
                    // The temperature in kelvin is written as the int that was sent, without range
                    // checks.
                    ColorTemperatureReference.SetReferenceValue((int)comColor["temperature"]);
                }
            }
            return ExecuteStateEnum.SUCCESS;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override List<string> SupportedCommands
        {
            get
            {
                return new List<string>
                {
                    "action.devices.commands.ColorAbsolute",
                };
            }
        }

        private void ColorTemperatureReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            // A temperature change switches reporting to temperature mode and then asks the device
            // to push the new value.
            IsRGBMode = false;
            Device.OnValueChanged();
        }

        private void ColorReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            // An RGB change switches reporting back to RGB mode before the same device
            // notification.
            IsRGBMode = true;
            Device.OnValueChanged();
        }
    }
}
