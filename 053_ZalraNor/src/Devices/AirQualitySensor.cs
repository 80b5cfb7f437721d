/*
 * Models an air quality sensor as an HAPDevice whose only required characteristic is Air Quality.
 * Alongside it are six density readings and four status references, all optional. OnCreate
 * instantiates the eleven references and numbers them 0x09 through 0x13. OnStart relies on
 * OnCreate having run and appends them to the inherited ReferenceList in the same order.
 * GetAccessoryData checks only the Air Quality reference, lets the base build the accessory, and
 * attaches one HAPService that carries the whole ReferenceList.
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
  /// The serialization setup and the Parents list are the same as the air purifier device's; only
  /// the icon, display name and references differ.
  /// </summary>
  [Serializable]
  [NodeInfo(DisplayName = "Air Quality Sensor", Icon = "AirQualitySensor.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
  public class AirQualitySensor : HAPDevice
  {
    /// <summary>
    /// Air Quality (0x00000095) [required, uint8, notify]
    /// 0 - Unknown
    /// 1 - Excellent
    /// 2 - Good
    /// 3 - Fair
    /// 4 - Inferior
    /// 5 - Poor
    /// </summary>
    [NodeSetting(DisplayName = "Air Quality", Category = "\tRequired", Description = "This characteristic describes the subject assessment of air quality. Minimum " +
                                                                                       "value is 0, maximum value is 5. Meaning of values:\r\n0 - Unknown\r\n1 - Excellent\r\n" +
                                                                                       "2 - Good\r\n3 - Fair\r\n4 - Inferior\r\n5 - Poor")]
    public AirQuality AirQualityReference
    {
      // This stays null until OnCreate assigns it. It is the only reference GetAccessoryData
      // inspects, so it must be set before the sensor can be described.
      get;
      set;
    }

    /// <summary>
    /// Ozone Density (0x000000C3) [Optional, float, read/notify]
    /// Range 0 – 1000 µg/m3, step 0.1 µg/m3
    /// </summary>
    [NodeSetting(DisplayName = "Ozone Density", Category = "Optional", Description = "This characteristic indicates the current ozone density in micrograms/m3. Minimum " +
                                                                                     "value is 0, maximum value is 1000.")]
    public OzoneDensity OzoneDensityReference
    {
      // This density reading is optional, and nothing in this class checks whether it is set, so
      // leaving it empty never stops GetAccessoryData.
      get;
      set;
    }

    /// <summary>
    /// Nitrogen Dioxide Density (0x000000C4) [Optional, float, read/notify]
    /// Range 0 – 1000 µg/m3, step 0.1 µg/m3
    /// </summary>
    [NodeSetting(DisplayName = "Nitrogen Dioxide Density", Category = "Optional", Description = "This characteristic indicates the current NO2 density in " +
                                                                                                 "micrograms/m3. Minimum value is 0, maximum value is 1000.")]
    public NitrogenDioxideDensity NitrogenDioxideDensityReference
    {
      get;
      set;
    }

    /// <summary>
    /// Sulphur Dioxide Density (0x000000C5) [Optional, float, read/notify]
    /// Range 0 – 1000 µg/m3, step 0.1 µg/m3
    /// </summary>
    [NodeSetting(DisplayName = "Sulphur Dioxide Density", Category = "Optional", Description = "This characteristic indicates the current SO2 density in " +
                                                                                                "micrograms/m3. Minimum value is 0, maximum value is 1000.")]
    public SulphurDioxideDensity SulphurDioxideDensityReference
    {
      get;
      set;
    }

    /// <summary>
    /// PM2.5 Density (0x000000C6) [Optional, float, read/notify]
    /// Range 0 – 1000 µg/m3, step 0.1 µg/m3
    /// </summary>
    [NodeSetting(DisplayName = "PM2.5 Density", Category = "Optional", Description = "This characteristic indicates the current PM2.5 " +
                                                                                      "micrometer particulate density in micrograms/m3. Minimum value is 0, maximum value is 1000.")]
    public PM25Density PM25DensityReference
    {
      // Like the other five density references, it is documented as a float from 0 to 1000 in
      // steps of 0.1, but this class enforces none of that range itself.
      get;
      set;
    }

    /// <summary>
    /// PM10 Density (0x000000C7) [Optional, float, read/notify]
    /// Range 0 – 1000 µg/m3, step 0.1 µg/m3
    /// </summary>
    [NodeSetting(DisplayName = "PM10 Density", Category = "Optional", Description = "This characteristic indicates the current PM10 micrometer particulate " +
                                                                                     "density in micrograms/m3. Minimum value is 0, maximum value is 1000.")]
    public PM10Density PM10DensityReference
    {
      get;
      set;
    }

    /// <summary>
    /// VOC Density (0x000000C8) [Optional, float, read/notify]
    /// Range 0 – 1000 µg/m3, step 0.1 µg/m3
    /// </summary>
    [NodeSetting(DisplayName = "VOC Density", Category = "Optional", Description = "This characteristic indicates the current volatile organic compound " +
                                                                                    "density in micrograms/m3. Minimum value is 0, maximum value is 1000.")]
    public VOCDensity VOCDensityReference
    {
      get;
      set;
    }

    /// <summary>
    /// Status Active (0x00000075) [optional, bool, read/notify]
    /// </summary>
    [NodeSetting(DisplayName = "Status Active", Category = "Optional", Description = "This characteristic describes an accessoryʼs current working status. A value " +
                                                                                     "of true indicates that the accessory is active and is functioning without any errors.")]
    public StatusActive StatusActiveReference
    {
      // Status Active is documented as a boolean, unlike the uint8 or integer status values that
      // follow; the value's type is handled by the reference class, not here.
      get;
      set;
    }

    /// <summary>
    /// Status Fault (0x00000077) [optional, uint8, read/notify]
    /// 0 - No Fault
    /// 1 - General Fault
    /// </summary>
    [NodeSetting(DisplayName = "Status Fault", Category = "Optional", Description = "This characteristic describes an accessory which has a fault. A non-zero value " +
                                                                                    "indicates that the accessory has experienced a fault that may be interfering with its " +
                                                                                    "intended functionality. A value of 0 indicates that there is no fault." +
                                                                                    "\r\n0 - No Fault\r\n1 - General Fault")]
    public StatusFault StatusFaultReference
    {
      // The description says any non-zero value means a fault while listing only 0 and 1; nothing
      // in this class limits the value.
      get;
      set;
    }

    /// <summary>
    /// Status Tampered (0x0000007A) [optional, integer, read/notify]
    /// 0	Accessory is not tampered
    /// 1	Accessory is tampered with
    /// </summary>
    [NodeSetting(DisplayName = "Status Tampered", Category = "Optional", Description = "This characteristic describes an accessory which has been tampered with. A " +
                                                                                       "status of 1 indicates that the accessory has been tampered with. Value should return to 0 " +
                                                                                       "when the accessory has been reset to a non - tampered state." +
                                                                                       "\r\n0 - Accessory is not tampered" +
                                                                                       "\r\n1 - Accessory is tampered with")]
    public StatusTampered StatusTamperedReference
    {
      // According to its description the value should return to 0 after a reset, but nothing in
      // this class clears it.
      get;
      set;
    }

    /// <summary>
    /// Status Low Battery (0x00000079) [optional, integer, read/notify]
    /// 0	Battery level is normal
    /// 1	Battery level is low
    /// </summary>
    [NodeSetting(DisplayName = "Status Low Battery", Category = "Optional", Description = "This characteristic describes an accessoryʼs battery status. A status of 1 " +
                                                                                          "indicates that the battery level of the accessory is low. Value should return to 0 when the " +
                                                                                          "battery charges to a level thats above the low threshold." +
                                                                                          "\r\n0 - Battery level is normal" +
                                                                                          "\r\n1 - Battery level is low")]
    public StatusLowBattery StatusLowBatteryReference
    {
      // Like the other status references, this one is optional and GetAccessoryData does not check
      // it.
      get;
      set;
    }

    public AirQualitySensor()
    {
    }

    /// <summary>
    /// This constructor is used when rebuilding the sensor from serialized data. It defers entirely
    /// to the base constructor and creates no references; only OnCreate does that.
    /// </summary>
    public AirQualitySensor(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    /// <summary>
    /// OnCreate must run before OnStart, because it is the only place in this class that creates
    /// the references OnStart adds.
    /// </summary>
    protected override void OnCreate()
    {
      // Base setup runs first, and then every reference property is replaced with a new instance.
      base.OnCreate();

      AirQualityReference = new AirQuality();
      OzoneDensityReference = new OzoneDensity();
      NitrogenDioxideDensityReference = new NitrogenDioxideDensity();
      SulphurDioxideDensityReference = new SulphurDioxideDensity();
      PM25DensityReference = new PM25Density();
      PM10DensityReference = new PM10Density();
      VOCDensityReference = new VOCDensity();
      StatusActiveReference = new StatusActive();
      StatusFaultReference = new StatusFault();
      StatusTamperedReference = new StatusTampered();
      StatusLowBatteryReference = new StatusLowBattery();

      // The numbering is contiguous: 0x09 for Air Quality up to 0x13 (decimal 19) for Status Low
      // Battery, eleven values for eleven references. A new reference would take 0x14 and must not
      // reuse a number, since CharacteristicsChangeList and HAPSessionData tell characteristics
      // apart by aid and iid.
      AirQualityReference.Iid = 0x09;
      OzoneDensityReference.Iid = 0x0A;
      NitrogenDioxideDensityReference.Iid = 0x0B;
      SulphurDioxideDensityReference.Iid = 0x0C;
      PM25DensityReference.Iid = 0x0D;
      PM10DensityReference.Iid = 0x0E;
      VOCDensityReference.Iid = 0x0F;
      StatusActiveReference.Iid = 0x10;
      StatusFaultReference.Iid = 0x11;
      StatusTamperedReference.Iid = 0x12;
      StatusLowBatteryReference.Iid = 0x13;
    }

    protected override void OnStart()
    {
      base.OnStart();

      // The order here becomes the order of ReferenceList and so of the references handed to
      // HAPService. Each Add stores the object OnCreate made, so assigning a property afterwards
      // would leave the old object in the list.
      ReferenceList.Add(AirQualityReference);
      ReferenceList.Add(OzoneDensityReference);
      ReferenceList.Add(NitrogenDioxideDensityReference);
      ReferenceList.Add(SulphurDioxideDensityReference);
      ReferenceList.Add(PM25DensityReference);
      ReferenceList.Add(PM10DensityReference);
      ReferenceList.Add(VOCDensityReference);
      ReferenceList.Add(StatusActiveReference);
      ReferenceList.Add(StatusFaultReference);
      ReferenceList.Add(StatusTamperedReference);
      ReferenceList.Add(StatusLowBatteryReference);
    }

    public override Accessory GetAccessoryData()
    {
      // Only Air Quality gates the output. With it set and every optional reference empty, the
      // accessory is still produced; with it unset, null is returned at once.
      if (!AirQualityReference.IsSet())
        return null;

      // The base result may itself be null, and it is passed straight back.
      Accessory accessory = base.GetAccessoryData();
      if (accessory == null) return null;

      // A single service is built from the whole ReferenceList and appended to the base
      // accessory's services, so every reference of this sensor shares it.
      HAPService hapService = new HAPService("8D", 8, ReferenceList);
      accessory.Services.Add(hapService);

      return accessory;
    }
  }
}
