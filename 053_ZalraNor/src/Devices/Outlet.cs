/*
 * Presents an outlet node with two required characteristics: On with Iid 9 and OutletInUse with
 * Iid 10. OnCreate creates them, OnStart appends them to ReferenceList, and GetAccessoryData
 * packages the list into one service with id "47" on the base accessory.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

[Serializable, NodeInfo(DisplayName = "Outlet", Icon = "Outlet.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class Outlet : HAPDevice
{
    public Outlet()
    {
    }

    public Outlet(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    [NodeSetting(DisplayName = "On", Category = "\tRequired",
        Description = "This characteristic represents the states for on and off.")]
    public On OnReference { get; set; }

    [NodeSetting(DisplayName = "Outlet In Use", Category = "\tRequired",
        Description = "This characteristic describes if the power outlet has an appliance e.g., a floor lamp, physically plugged in. This characteristic is set to True even if the plugged-in appliance is off.")]
    public OutletInUse OutletInUseReference { get; set; }

    #region Node Functions

    /// <summary>
    /// After the base setup, both properties are replaced with new objects; their two Iids must not
    /// collide.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        OnReference = new On();
        OutletInUseReference = new OutletInUse();

        OnReference.Iid = 9;
        OutletInUseReference.Iid = 10;
    }

    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(OnReference);
        ReferenceList.Add(OutletInUseReference);
    }

    # endregion

    /// <summary>
    /// Both characteristics are required. With On set and OutletInUse unset, !true || !false is
    /// true, so null comes back before the base is consulted.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // Check if all required references are set
        if (!OnReference.IsSet() || !OutletInUseReference.IsSet())
        {
            return null; // Not all required values are set
        }

        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // Service ID
        const string serviceId = "47";

        var service = new HAPService(serviceId, 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
