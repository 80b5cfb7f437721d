/*
 * Presents a security system node with two required state characteristics, plus optional alarm
 * type, fault and tamper status. OnCreate builds the five characteristic objects with Iids 9 to
 * 13, and OnStart appends them in that order to the inherited ReferenceList. GetAccessoryData
 * turns that list into one service with id "7E" and attaches it to the accessory from the base
 * class. GetAccessoryData reads the current-state and target-state properties directly, so
 * OnCreate must have assigned them. It forwards ReferenceList as OnStart filled it.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

[Serializable, NodeInfo(DisplayName = "Security System", Icon = "SecuritySystem.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class SecuritySystem : HAPDevice
{
    public SecuritySystem()
    {
    }

    /// <summary>
    /// Restores only through the base constructor; info is not read here and OnCreate is not
    /// invoked.
    /// </summary>
    public SecuritySystem(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    /// <summary>
    /// Current state allows 0 to 4, while target state below allows only 0 to 3, so the
    /// triggered-alarm value 4 exists only as a current state.
    /// </summary>
    [NodeSetting(DisplayName = "Security System Current State", Category = "\tRequired",
        Description = "This characteristic describes the state of a security system. Minimum value is 0, maximum value is 4. Meaning of values:\r\n0 - Stay Arm. The home is occupied and the residents are active. e.g. morning or evenings.\r\n1 - Away Arm. The home is unoccupied.\r\n2 - Night Arm. The home is occupied and the residents are sleeping.\r\n3 - Disarmed\r\n4 - Alarm Triggered")]
    public SecuritySystemCurrentState SecuritySystemCurrentStateReference { get; set; }

    [NodeSetting(DisplayName = "Security System Target State", Category = "\tRequired",
        Description = "This characteristic describes the target state of the security system. Minimum value is 0, maximum value is 3. Meaning of values:\r\n0 - Stay Arm. The home is occupied and the residents are active. e.g. morning or evenings.\r\n1 - Away Arm. The home is unoccupied.\r\n2 - Night Arm. The home is occupied and the residents are sleeping.\r\n3 - Disarm")]
    public SecuritySystemTargetState SecuritySystemTargetStateReference { get; set; }

    /// <summary>
    /// Optional: an unset value does not stop GetAccessoryData, and OnStart still adds the object
    /// to ReferenceList.
    /// </summary>
    [NodeSetting(DisplayName = "Security System Alarm Type", Category = "Optional",
        Description = "This characteristic describes the type of alarm triggered by a security system. A value of 1 indicates an unknown cause.Value should revert to 0 when the alarm conditions are cleared. Minimum value is 0, maximum value is 1.")]
    public SecuritySystemAlarmType SecuritySystemAlarmTypeReference { get; set; }

    [NodeSetting(DisplayName = "Status Fault", Category = "Optional",
        Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault.\r\n0 - No Fault\r\n1 - General Fault")]
    public StatusFault StatusFaultReference { get; set; }

    [NodeSetting(DisplayName = "Status Tampered", Category = "Optional",
        Description = "This characteristic describes an accessory which has been tampered with. A status of 1 indicates that the accessory has been tampered with. Value should return to 0 when the accessory has been reset to a non - tampered state.\r\n0 - Accessory is not tampered\r\n1 - Accessory is tampered with")]
    public StatusTampered StatusTamperedReference { get; set; }

    #region Node Functions

    /// <summary>
    /// Each call creates new objects for all five properties after the base runs, so the Iid
    /// assignments that follow apply only to these new instances.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        SecuritySystemCurrentStateReference = new SecuritySystemCurrentState();
        SecuritySystemTargetStateReference = new SecuritySystemTargetState();
        SecuritySystemAlarmTypeReference = new SecuritySystemAlarmType();
        StatusFaultReference = new StatusFault();
        StatusTamperedReference = new StatusTampered();

        SecuritySystemCurrentStateReference.Iid = 9;
        SecuritySystemTargetStateReference.Iid = 10;
        SecuritySystemAlarmTypeReference.Iid = 11;
        StatusFaultReference.Iid = 12;
        StatusTamperedReference.Iid = 13;
    }

    /// <summary>
    /// The Add calls follow Iid order 9 to 13. base.OnStart runs first, so any base handling of
    /// ReferenceList happens before these appends.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(SecuritySystemCurrentStateReference);
        ReferenceList.Add(SecuritySystemTargetStateReference);
        ReferenceList.Add(SecuritySystemAlarmTypeReference);
        ReferenceList.Add(StatusFaultReference);
        ReferenceList.Add(StatusTamperedReference);
    }

    #endregion

    /// <summary>
    /// Example: current state set and target state unset gives !true || !false, which is true, so
    /// null is returned and the base accessory is never built.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // If required reference not set, return null
        if (!SecuritySystemCurrentStateReference.IsSet() || !SecuritySystemTargetStateReference.IsSet())
        {
            return null;
        }

        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // All of ReferenceList goes into the service, optional characteristics included, and the
        // base accessory gains exactly this one service.
        var service = new HAPService("7E", 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
