/*
 * Presents an occupancy sensor as a node and packs its characteristics into one HAP service with
 * id "86", added to the accessory the base class builds. OnCreate makes five characteristic
 * objects and gives them Iids 9 to 13. OnStart then appends those same objects to the inherited
 * ReferenceList. GetAccessoryData wraps whatever that list holds at call time. The calls have to
 * run in that order: GetAccessoryData reads OccupancyDetectedReference directly, and the service
 * gets its contents from ReferenceList. Only the occupancy characteristic decides whether any data
 * is produced; the four status characteristics are carried along whether set or not.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

/// <summary>
/// Parents holds two type-and-assembly pairs separated by a semicolon, naming the node types this
/// device is declared under.
/// </summary>
[Serializable, NodeInfo(DisplayName = "Occupancy Sensor", Icon = "OccupancySensor.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class OccupancySensor : HAPDevice
{
    public OccupancySensor()
    {
    }

    /// <summary>
    /// The deserialization path hands everything to the base constructor; nothing here reads info
    /// or calls OnCreate.
    /// </summary>
    public OccupancySensor(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    /// <summary>
    /// This is the only setting GetAccessoryData checks: while IsSet is false, the method returns
    /// null before the base accessory is built.
    /// </summary>
    [NodeSetting(DisplayName = "Occupancy Detected", Category = "\tRequired",
        Description = "This characteristic indicates if occupancy was detected (e.g. a person present). A value of 1 indicates occupancy is detected. Value should return to 0 when occupancy is not detected. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Occupancy is not detected\r\n1 - Occupancy is detected")]
    public OccupancyDetected OccupancyDetectedReference { get; set; }

    [NodeSetting(DisplayName = "Status Active", Category = "Optional",
        Description = "This characteristic describes an accessoryʼs current working status. A value of true indicates that the accessory is active and is functioning without any errors.")]
    public StatusActive StatusActiveReference { get; set; }

    [NodeSetting(DisplayName = "Status Fault", Category = "Optional",
        Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault.\r\n0 - No Fault\r\n1 - General Fault")]
    public StatusFault StatusFaultReference { get; set; }

    [NodeSetting(DisplayName = "Status Tampered", Category = "Optional",
        Description = "This characteristic describes an accessory which has been tampered with. A status of 1 indicates that the accessory has been tampered with. Value should return to 0 when the accessory has been reset to a non - tampered state.\r\n0 - Accessory is not tampered\r\n1 - Accessory is tampered with")]
    public StatusTampered StatusTamperedReference { get; set; }

    [NodeSetting(DisplayName = "Status Low Battery", Category = "Optional",
        Description = "This characteristic describes an accessoryʼs battery status. A status of 1 indicates that the battery level of the accessory is low. Value should return to 0 when the battery charges to a level thats above the low threshold.\r\n0 - Battery level is normal\r\n1 - Battery level is low")]
    public StatusLowBattery StatusLowBatteryReference { get; set; }

    #region Node Functions

    /// <summary>
    /// The base setup runs first, then all five properties get fresh objects, so a repeat call
    /// discards earlier instances. Iids run 9 to 13 in declaration order, and each must stay
    /// distinct within the accessory.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        OccupancyDetectedReference = new OccupancyDetected();
        StatusActiveReference = new StatusActive();
        StatusFaultReference = new StatusFault();
        StatusTamperedReference = new StatusTampered();
        StatusLowBatteryReference = new StatusLowBattery();

        OccupancyDetectedReference.Iid = 9;
        StatusActiveReference.Iid = 10;
        StatusFaultReference.Iid = 11;
        StatusTamperedReference.Iid = 12;
        StatusLowBatteryReference.Iid = 13;
    }

    /// <summary>
    /// The objects appended are the ones OnCreate assigned, so OnCreate must already have run;
    /// otherwise the properties are still unassigned when they are added.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(OccupancyDetectedReference);
        ReferenceList.Add(StatusActiveReference);
        ReferenceList.Add(StatusFaultReference);
        ReferenceList.Add(StatusTamperedReference);
        ReferenceList.Add(StatusLowBatteryReference);
    }

    #endregion

    /// <summary>
    /// Returns null in two cases: occupancy is unset, or the base yields no accessory. Otherwise
    /// the base accessory gains exactly one service.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // If required reference not set, return null
        if (!OccupancyDetectedReference.IsSet())
        {
            return null;
        }

        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // The service is given ReferenceList itself, unset optional status characteristics
        // included; "86" and 8 are passed as literals.
        var service = new HAPService("86", 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
