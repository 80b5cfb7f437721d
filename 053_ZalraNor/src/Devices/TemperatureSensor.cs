/*
 * Presents a temperature sensor node whose characteristics make up one HAP service with id "8A".
 * OnCreate builds the required current-temperature characteristic and four optional status
 * characteristics, with Iids 9 to 13. OnStart appends them in that order to the inherited
 * ReferenceList. GetAccessoryData gives output only after the temperature is set: it calls the
 * base for an accessory and adds the service made from the list. The calls depend on that
 * sequence, because the query dereferences CurrentTemperatureReference and reads the list filled
 * at start.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

[Serializable, NodeInfo(DisplayName = "Temperature Sensor", Icon = "TemperatureSensor.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class TemperatureSensor : HAPDevice
{
    public TemperatureSensor()
    {
    }

    /// <summary>
    /// The deserialization path only forwards to the base constructor; no characteristics are
    /// created here.
    /// </summary>
    public TemperatureSensor(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    /// <summary>
    /// Required: while unset, GetAccessoryData returns null. The description gives a range of 0 to
    /// 100 degrees Celsius.
    /// </summary>
    [NodeSetting(DisplayName = "Current Temperature", Category = "\tRequired",
        Description = "This characteristic describes the current temperature of the environment in Celsius irrespective of display units chosen. Minimum value is 0, maximum value is 100.")]
    public CurrentTemperature CurrentTemperatureReference { get; set; }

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
    /// Five fresh objects replace any earlier ones once the base has run. The temperature takes Iid
    /// 9 and the status characteristics take 10 to 13.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        CurrentTemperatureReference = new CurrentTemperature();
        StatusActiveReference = new StatusActive();
        StatusFaultReference = new StatusFault();
        StatusTamperedReference = new StatusTampered();
        StatusLowBatteryReference = new StatusLowBattery();

        CurrentTemperatureReference.Iid = 9;
        StatusActiveReference.Iid = 10;
        StatusFaultReference.Iid = 11;
        StatusTamperedReference.Iid = 12;
        StatusLowBatteryReference.Iid = 13;
    }

    /// <summary>
    /// Uses the instances assigned in OnCreate and appends them in the same Iid order, after
    /// base.OnStart.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(CurrentTemperatureReference);
        ReferenceList.Add(StatusActiveReference);
        ReferenceList.Add(StatusFaultReference);
        ReferenceList.Add(StatusTamperedReference);
        ReferenceList.Add(StatusLowBatteryReference);
    }

    #endregion

    /// <summary>
    /// Example: temperature unset means !false is true, so null is returned immediately. With it
    /// set, the result depends on whether the base returns an accessory.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // If required reference not set, return null
        if (!CurrentTemperatureReference.IsSet())
        {
            return null;
        }

        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // Unset optional status characteristics are still part of the service, because the full
        // ReferenceList is passed.
        var service = new HAPService("8A", 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
