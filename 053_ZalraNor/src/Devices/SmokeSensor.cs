/*
 * Presents a smoke sensor node and builds one HAP service with id "87" from its characteristics.
 * One characteristic is required: SmokeDetected. Four optional status characteristics come with
 * it. OnCreate creates all five and fixes their Iids at 9 to 13, and OnStart appends them to the
 * inherited ReferenceList. GetAccessoryData then attaches a service made from that list to the
 * accessory returned by the base. The order create, start, then query matters: the query
 * dereferences SmokeDetectedReference and relies on the list having been filled.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

[Serializable, NodeInfo(DisplayName = "Smoke Sensor", Icon = "SmokeSensor.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class SmokeSensor : HAPDevice
{
    public SmokeSensor()
    {
    }

    /// <summary>
    /// Delegates fully to the base constructor; no characteristic objects are created on this path.
    /// </summary>
    public SmokeSensor(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    /// <summary>
    /// This is the only characteristic checked by GetAccessoryData; the status settings below never
    /// block output.
    /// </summary>
    [NodeSetting(DisplayName = "Smoke Detected", Category = "\tRequired",
        Description = "This characteristic indicates if a sensor detects abnormal levels of smoke. A value of 1 indicates that smoke levels are abnormal. Value should return to 0 when smoke levels are normal. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Smoke is not detected\r\n1 - Smoke is detected")]
    public SmokeDetected SmokeDetectedReference { get; set; }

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
    /// The base runs first, then five new objects replace any earlier ones. Their Iids 9 to 13
    /// follow declaration order and must not repeat within the accessory.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        SmokeDetectedReference = new SmokeDetected();
        StatusActiveReference = new StatusActive();
        StatusFaultReference = new StatusFault();
        StatusTamperedReference = new StatusTampered();
        StatusLowBatteryReference = new StatusLowBattery();

        SmokeDetectedReference.Iid = 9;
        StatusActiveReference.Iid = 10;
        StatusFaultReference.Iid = 11;
        StatusTamperedReference.Iid = 12;
        StatusLowBatteryReference.Iid = 13;
    }

    /// <summary>
    /// Appends in Iid order after the base start logic, using the instances OnCreate assigned.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(SmokeDetectedReference);
        ReferenceList.Add(StatusActiveReference);
        ReferenceList.Add(StatusFaultReference);
        ReferenceList.Add(StatusTamperedReference);
        ReferenceList.Add(StatusLowBatteryReference);
    }

    #endregion

    /// <summary>
    /// Produces null when smoke is unset or the base returns null. Otherwise the base accessory is
    /// returned with one extra service.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // If required reference not set, return null
        if (!SmokeDetectedReference.IsSet())
        {
            return null;
        }

        // This point is reached only when SmokeDetected reports IsSet.
        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // The full ReferenceList is passed, so unset status characteristics travel with the
        // service.
        var service = new HAPService("87", 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
