using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using ZalraNor.References.Base;

namespace ZalraNor.Devices
{
    /// <summary>
    /// A HAP device that represents a microphone.
    /// </summary>
    /// <remarks>
    /// This class is intended to define a microphone following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Microphone", Icon = "Microphone.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class Microphone: HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the Microphone class.
        /// </summary>
        public Microphone()
        {

        }

        /// <summary>
        /// Constructs an instance of the Microphone class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public Microphone(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// Mute is the only required data point; the microphone is not reported while it is unset.
        /// </summary>
        [NodeSetting(DisplayName = "Mute", Category = "\tRequired", Description = "A Mute characteristic allows the control of audio input accessory. Meaning of values:\r\nfalse - Mute is Off\r\ntrue - Mute is On")]
        public Mute MuteReference { get; set; }

        /// <summary>
        /// Volume is optional and is published with the service even when unset.
        /// </summary>
        [NodeSetting(DisplayName = "Volume", Category = "Optional", Description = "A Volume characteristic allows the control of input or output volume of an audio input or output accessory respectively. The value of this characteristic indicates the percentage of the maximum volume supported by the service. Minimum value is 0, maximum value is 100.")]
        public Volume VolumeReference { get; set; }

        /// <summary>
        /// Creates the two data points with fixed instance ids 9 and 10; the ids must stay stable
        /// because controllers address characteristics by them.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MuteReference = new();
            VolumeReference = new();

            MuteReference.Iid = 9;
            VolumeReference.Iid = 10;
        }

        /// <summary>
        /// Adds the data points in id order so the service exposes both.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(MuteReference);
            ReferenceList.Add(VolumeReference);
        }

        /// <summary>
        /// Returns null unless Mute is set and the base accessory is available; null leaves the
        /// microphone out.
        /// </summary>
        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            if (!MuteReference.IsSet()) return null;
            // Get base accessory.
            var acc = base.GetAccessoryData();
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("112", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
