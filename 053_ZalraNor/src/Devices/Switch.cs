/*
 * Presents a switch node with a single required On characteristic at Iid 9. OnStart appends it to
 * ReferenceList, and GetAccessoryData wraps that list in a service with id "49" on the base
 * accessory.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

[Serializable, NodeInfo(DisplayName = "Switch", Icon = "Switch.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class Switch : HAPDevice
{
    public Switch()
    {
    }

    public Switch(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    [NodeSetting(DisplayName = "On", Category = "\tRequired",
        Description = "This characteristic represents the states for on and off.")]
    public On OnReference { get; set; }

    #region Node Functions

    protected override void OnCreate()
    {
        base.OnCreate();

        // The object initializer sets the Iid as part of construction, so the property never holds
        // an instance without one.
        OnReference = new On() {Iid = 9};
    }

    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(OnReference);
    }

    # endregion

    /// <summary>
    /// Returns null if On is unset or the base returns null. Otherwise it returns the base
    /// accessory with one service added.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // Check if all required references are set
        if (!OnReference.IsSet())
        {
            return null; // Not all required values are set
        }

        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // Passed with 8 and ReferenceList, the same arguments every device here uses.
        const string serviceId = "49";

        var service = new HAPService(serviceId, 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
