/*
 * Models an air purifier as an HAPDevice with three required and three optional characteristic
 * references. OnCreate builds each reference object and gives it a fixed Iid. OnStart must run
 * after it, because it appends those same objects to the inherited ReferenceList. GetAccessoryData
 * will not describe the device until Active, Current Air Purifier State and Target Air Purifier
 * State are all set. Once they are, it extends the base accessory with one HAPService built over
 * the whole ReferenceList.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.Devices
{
  /// <summary>
  /// The class is marked Serializable and has a matching (SerializationInfo, StreamingContext)
  /// constructor. The Parents string in NodeInfo lists two parent types separated by a semicolon.
  /// </summary>
  [Serializable]
  [NodeInfo(DisplayName = "Air Purifier", Icon = "AirPurifier.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
  public class AirPurifier : HAPDevice
  {
    /// <summary>
    /// Active [required, uint8]
    /// 0 - Inactive
    /// 1 - Active
    /// </summary>
    [NodeSetting(DisplayName = "Active", Category = "\tRequired", Description = "The Active characteristic indicates whether the service is currently " +
                                                                                "active. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Inactive\r\n1 - Active")]
    public Active ActiveReference
    {
      // This stays null until OnCreate assigns it. GetAccessoryData calls IsSet on it without a
      // null check, as it does for the other two required references.
      get;
      set;
    }

    /// <summary>
    /// Current Air Purifier State (0x000000AE) [required, uint8, notify]
    /// 0 - Inactive
    /// 1 - Idle
    /// 2 - Purifying Air
    /// </summary>
    [NodeSetting(DisplayName = "Current Air Purifier State", Category = "\tRequired", Description = "This characteristic describes the current state of the air purifier. Minimum " +
                                                                                                          "value is 0, maximum value is 2. Meaning of values:\r\n0 - Inactive" +
                                                                                                          "\r\n1 - Idle\r\n2 - Purifying Air")]
    public CurrentAirPurifierState CurrentAirPurifierStateReference
    {
      get;
      set;
    }

    /// <summary>
    /// Target Air Purifier State (0x000000A8) [required, uint8, read/notify]
    /// 0 - Manual
    /// 1 - Auto
    /// </summary>
    [NodeSetting(DisplayName = "Target Air Purifier State", Category = "\tRequired", Description = "This characteristic describes the target state of the air purifier. Minimum " +
                                                                                                       "value is 0, maximum value is 1. Meaning of values:\r\n0 - Manual" +
                                                                                                       "\r\n1 - Auto\r\n")]
    public TargetAirPurifierState TargetAirPurifierStateReference
    {
      get;
      set;
    }

    /// <summary>
    /// Rotation Speed (0x00000029) [optional, float/uint8, unit: percentage, read/write/notify]
    /// </summary>
    [NodeSetting(DisplayName = "Rotation Speed", Category = "Optional", Description = "This characteristic describes the rotation speed of a fan. Minimum " +
                                                                                       "value is 0, maximum value is 100.")]
    public RotationSpeed RotationSpeedReference
    {
      // This reference is optional, and GetAccessoryData never checks whether it or any other
      // optional reference is set, so an empty value does not block the accessory.
      get;
      set;
    }

    /// <summary>
    /// Swing Mode (0x000000B6) [optional, uint8, read/write/notify]
    /// 0 - Swing Disabled
    /// 1 - Swing Enabled
    /// </summary>
    [NodeSetting(DisplayName = "Swing Mode", Category = "Optional", Description = "This characteristic describes if swing mode is enabled. Minimum value is 0, " +
                                                                                  "maximum value is 1. Meaning of values:\r\n0 - Swing Disabled\r\n1 - Swing Enabled\r\n")]
    public SwingMode SwingModeReference
    {
      get;
      set;
    }

    /// <summary>
    /// Lock Physical Controls (0x000000A7) [optional, uint8, read/write/notify]
    /// 0 - Control Lock Disabled
    /// 1 - Control Lock Enabled
    /// </summary>
    [NodeSetting(DisplayName = "Lock Physical Controls", Category = "Optional", Description = "This characteristic describes a way to lock a set of physical controls on" +
                                                                                                                           " an accessory (eg. child lock). Minimum value is 0, maximum value is 1. Meaning of values:" +
                                                                                                                           "\r\n0 - Control Lock Disabled" +
                                                                                                                           "\r\n1 - Control Lock Enabled" +
                                                                                                                           "\r\n")]
    public LockPhysicalControls LockPhysicalControlsReference
    {
      get;
      set;
    }

    public AirPurifier()
    {
    }

    /// <summary>
    /// This is the deserialization path; its body adds nothing to the base constructor and, unlike
    /// OnCreate, it creates no references.
    /// </summary>
    public AirPurifier(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    protected override void OnCreate()
    {
      base.OnCreate();

      // Each property gets a fresh object, replacing whatever it already held.
      ActiveReference = new Active();
      CurrentAirPurifierStateReference = new CurrentAirPurifierState();
      TargetAirPurifierStateReference = new TargetAirPurifierState();
      RotationSpeedReference = new RotationSpeed();
      SwingModeReference = new SwingMode();
      LockPhysicalControlsReference = new LockPhysicalControls();

      // Iids run consecutively from 0x09 to 0x0E in property order. CharacteristicsChangeList and
      // HAPSessionData match characteristics by aid and iid, so each value here has to stay unique
      // within the accessory.
      ActiveReference.Iid = 0x09;
      CurrentAirPurifierStateReference.Iid = 0x0A;
      TargetAirPurifierStateReference.Iid = 0x0B;
      RotationSpeedReference.Iid = 0x0C;
      SwingModeReference.Iid = 0x0D;
      LockPhysicalControlsReference.Iid = 0x0E;
    }

    protected override void OnStart()
    {
      base.OnStart();

      // These are the objects built in OnCreate; if OnCreate had not run first, null entries would
      // be added here. The order of these calls becomes the order of ReferenceList.
      ReferenceList.Add(ActiveReference);
      ReferenceList.Add(CurrentAirPurifierStateReference);
      ReferenceList.Add(TargetAirPurifierStateReference);
      ReferenceList.Add(RotationSpeedReference);
      ReferenceList.Add(SwingModeReference);
      ReferenceList.Add(LockPhysicalControlsReference);
    }

    public override Accessory GetAccessoryData()
    {
      // If any one of the three required references is unset, the device reports no accessory
      // data. For example, with Active set but Target Air Purifier State unset, null is returned
      // before the base is even asked.
      if (!ActiveReference.IsSet() || !CurrentAirPurifierStateReference.IsSet() || !TargetAirPurifierStateReference.IsSet())
        return null;

      Accessory accessory = base.GetAccessoryData();
      // The base may also decline, and its null is passed on unchanged.
      if (accessory == null) return null;

      // The service receives the whole ReferenceList, optional references included, whether or not
      // they are set.
      HAPService hapService = new HAPService("BB", 8, ReferenceList);
      accessory.Services.Add(hapService);

      return accessory;
    }
  }
}
