/*
 * Presents window or fan slats as a node and exposes five characteristics through one HAP service
 * with id "B9". OnCreate constructs the characteristic objects and numbers them 9 to 13. OnStart
 * appends them in that order to the inherited ReferenceList. GetAccessoryData checks the two
 * required characteristics, asks the base for an accessory, and adds the service built from the
 * list. A slat state or type that was never set yields null rather than a partial accessory.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices;

[Serializable, NodeInfo(DisplayName = "Slat", Icon = "Slat.svg",
    Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
public class Slat : HAPDevice
{
    public Slat()
    {
    }

    /// <summary>
    /// Deserialization goes entirely through the base constructor; this class reads nothing from
    /// info.
    /// </summary>
    public Slat(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    /// <summary>
    /// Required together with SlatType: if either one is missing, GetAccessoryData returns null.
    /// </summary>
    [NodeSetting(DisplayName = "Current Slat State", Category = "\tRequired",
        Description = "This characteristic describes the current state of the slats. Minimum value is 0, maximum value is 2. Meaning of values:\r\n0 - Fixed\r\n1 - Jammed\r\n2 - Swinging")]
    public CurrentSlatState CurrentSlatStateReference { get; set; }

    [NodeSetting(DisplayName = "Slat Type", Category = "\tRequired",
        Description = "This characteristic describes the type of the slats. If the slats can tilt on a horizontal axis, the value of this characteristic must be set to Horizontal. If the slats can tilt on a vertical axis, the value of this characteristic must be set to Vertical. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Horizontal\r\n1 - Vertical")]
    public SlatType SlatTypeReference { get; set; }

    [NodeSetting(DisplayName = "Swing Mode", Category = "Optional",
        Description = "This characteristic describes if swing mode is enabled. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Swing Disabled\r\n1 - Swing Enabled\r\n")]
    public SwingMode SwingModeReference { get; set; }

    /// <summary>
    /// The current and target tilt angles span -90 to 90, the only signed range among these device
    /// settings.
    /// </summary>
    [NodeSetting(DisplayName = "Current Tilt Angle", Category = "Optional",
        Description = "This characteristic describes the current angle of slats for accessories such as windows, fans, portable heater/coolers etc. This characteristic takes values between -90 and 90. A value of 0 indicates that the slats are rotated to be fully open. At value 0 the user-facing edge and the window-facing edge are perpendicular to the window. Minimum value is -90, maximum value is 90.")]
    public CurrentTiltAngle CurrentTiltAngleReference { get; set; }

    [NodeSetting(DisplayName = "Target Tilt Angle", Category = "Optional",
        Description = "This characteristic describes the target angle of slats for accessories such as windows, fans, portable heater/coolers etc. Minimum value is -90, maximum value is 90.")]
    public TargetTiltAngle TargetTiltAngleReference { get; set; }

    #region Node Functions

    /// <summary>
    /// The Iids follow declaration order: state 9, type 10, swing 11, current tilt 12, target tilt
    /// 13. Each call replaces the previous objects.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        CurrentSlatStateReference = new CurrentSlatState();
        SlatTypeReference = new SlatType();
        SwingModeReference = new SwingMode();
        CurrentTiltAngleReference = new CurrentTiltAngle();
        TargetTiltAngleReference = new TargetTiltAngle();

        CurrentSlatStateReference.Iid = 9;
        SlatTypeReference.Iid = 10;
        SwingModeReference.Iid = 11;
        CurrentTiltAngleReference.Iid = 12;
        TargetTiltAngleReference.Iid = 13;
    }

    /// <summary>
    /// These Add calls must run after OnCreate, because they append the exact instances OnCreate
    /// assigned.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        // Add all characteristics to the reference list
        ReferenceList.Add(CurrentSlatStateReference);
        ReferenceList.Add(SlatTypeReference);
        ReferenceList.Add(SwingModeReference);
        ReferenceList.Add(CurrentTiltAngleReference);
        ReferenceList.Add(TargetTiltAngleReference);
    }

    # endregion

    /// <summary>
    /// Example: state set but type unset gives !true || !false, which is true, so null is returned
    /// without calling the base.
    /// </summary>
    public override Accessory GetAccessoryData()
    {
        // Check if all required references are set
        if (!CurrentSlatStateReference.IsSet() || !SlatTypeReference.IsSet())
        {
            return null; // Not all required values are set
        }

        // A base result of null is passed straight through, so callers see null both for missing
        // settings and for a missing base accessory.
        var accessory = base.GetAccessoryData();

        if (accessory == null)
        {
            return null;
        }

        // The swing and tilt characteristics join the service through ReferenceList even when
        // unset.
        var service = new HAPService("B9", 8, ReferenceList);
        accessory.Services.Add(service);

        return accessory;
    }
}
