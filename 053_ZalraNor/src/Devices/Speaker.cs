/*
 * Presents a speaker node whose required Mute and optional Volume characteristics form one HAP
 * service with id "113". OnCreate creates both and numbers them 9 and 10, OnStart appends them to
 * ReferenceList, and GetAccessoryData adds the service to the base accessory once Mute is set.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

[Serializable, NodeInfo(DisplayName = "Speaker", Icon = "Speaker.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class Speaker : HAPDevice
{
    public Speaker()
    {
    }

    public Speaker(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    /// <summary>
    /// Unlike the other devices, this display name carries a "[Required]" prefix. Mute is boolean:
    /// false means audio on.
    /// </summary>
    [NodeSetting(DisplayName = "[Required] Mute", Category = "\tRequired",
        Description = "A Mute characteristic allows the control of audio output accessory. Meaning of values:\r\nfalse - Audio is On\r\ntrue - There is no Audio")]
    public Mute MuteReference { get; set; }

    /// <summary>
    /// Optional percentage from 0 to 100; an unset volume does not block GetAccessoryData.
    /// </summary>
    [NodeSetting(DisplayName = "Volume", Category = "Optional",
        Description = "A Volume characteristic allows the control of input or output volume of an audio input or output accessory respectively. The value of this characteristic indicates the percentage of the maximum volume supported by the service. Minimum value is 0, maximum value is 100.")]
    public Volume VolumeReference { get; set; }

    #region Node Functions

    /// <summary>
    /// Replaces both properties after the base setup; Mute gets Iid 9 and Volume gets Iid 10.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        MuteReference = new Mute();
        VolumeReference = new Volume();

        MuteReference.Iid = 9;
        VolumeReference.Iid = 10;
    }

    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(MuteReference);
        ReferenceList.Add(VolumeReference);
    }

    # endregion

    /// <summary>
    /// Returns null when Mute is unset or the base yields nothing; Volume is never checked.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // Check if all required references are set
        if (!MuteReference.IsSet())
        {
            return null; // Not all required values are set
        }

        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // Service ID
        const string serviceId = "113";

        // The service takes the whole ReferenceList, Volume included.
        var service = new HAPService(serviceId, 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
