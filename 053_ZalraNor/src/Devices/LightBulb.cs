/*
 * Exposes a light bulb as a HAP device node: a required On reference plus optional Brightness,
 * Hue, Saturation and Color Temperature. OnCreate creates the five references with Iids 9 to 13.
 * OnStart, which needs those instances, registers them in the inherited ReferenceList.
 * GetAccessoryData returns an accessory with one added service only when On is set and the base
 * class provides an accessory.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using ZalraNor.References.Base;

namespace ZalraNor.Devices
{
    /// <summary>
    /// A HAP device that represents a light bulb.
    /// </summary>
    /// <remarks>
    /// This class is intended to define a light bulb following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Light Bulb", Icon = "LightBulb.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class LightBulb : HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the LightBulb class.
        /// </summary>
        public LightBulb()
        {

        }

        /// <summary>
        /// Constructs an instance of the LightBulb class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public LightBulb(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// On is the single "\tRequired" reference and the only one GetAccessoryData checks with
        /// IsSet.
        /// </summary>
        [NodeSetting(DisplayName = "On", Category = "\tRequired", Description = "This characteristic represents the states for on and off.")]
        public On OnReference { get; set; }

        /// <summary>
        /// The four references from here on are optional. None of them is tested with IsSet, so
        /// they never block the accessory.
        /// </summary>
        [NodeSetting(DisplayName = "Brightness", Category = "Optional", Description = "This characteristic describes a perceived level of brightness, e.g. for lighting, and can be used for backlights or color. The value is expressed as a percentage(%) of the maximum level of supported brightness. Minimum value is 0, maximum value is 100.")]
        public Brightness BrightnessReference { get; set; }

        [NodeSetting(DisplayName = "Hue", Category = "Optional", Description = "This characteristic describes hue or color. Minimum value is 0, maximum value is 360.")]
        public Hue HueReference { get; set; }

        [NodeSetting(DisplayName = "Saturation", Category = "Optional", Description = "This characteristic describes color saturation. Minimum value is 0, maximum value is 100.")]
        public Saturation SaturationReference { get; set; }

        /// <summary>
        /// Worked value from the formula in the description: 1,000,000 / 2500 K gives 400 mirek and
        /// 1,000,000 / 20000 K gives 50, the two ends of the stated range. No check here ties Color
        /// Temperature to Hue or Saturation; all three are registered alike.
        /// </summary>
        [NodeSetting(DisplayName = "Color Temperature", Category = "Optional", Description = "This characteristic describes color temperature which is represented in reciprocal megaKelvin (MK-1) or mirek scale. (M = 1, 000, 000 / K where M is the desired mirek value and K is temperature in Kelvin). If this characteristic is used, Hue and Saturation characteristics must not be included. This characteristic must not be used for lamps which support color. Minimum value is 50, maximum value is 400.")]
        public ColorTemperature ColorTemperatureReference { get; set; }

        /// <summary>
        /// Calls base.OnCreate first, then assigns a new instance to each of the five properties,
        /// replacing whatever they held.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            OnReference = new();
            BrightnessReference = new();
            HueReference = new();
            SaturationReference = new();
            ColorTemperatureReference = new();

            // Iids are given in declaration order, from 9 for On to 13 for Color Temperature, each
            // reference getting a different value.
            OnReference.Iid = 9;
            BrightnessReference.Iid = 10;
            HueReference.Iid = 11;
            SaturationReference.Iid = 12;
            ColorTemperatureReference.Iid = 13;
        }

        /// <summary>
        /// Appends the properties as they are after base.OnStart, so they must already have been
        /// created by OnCreate.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // The list order is On, Brightness, Hue, Saturation, Color Temperature, and the
            // service receives it in that order.
            ReferenceList.Add(OnReference);
            ReferenceList.Add(BrightnessReference);
            ReferenceList.Add(HueReference);
            ReferenceList.Add(SaturationReference);
            ReferenceList.Add(ColorTemperatureReference);
        }

        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            // Trace: with On unset, the method returns null even if Brightness, Hue or the others
            // are set. Setting only On is enough to pass this check.
            if (!OnReference.IsSet()) return null;

            // Get base accessory.
            var acc = base.GetAccessoryData();
            // A null base accessory is passed on as null, and no service is created in that case.
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("43", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
