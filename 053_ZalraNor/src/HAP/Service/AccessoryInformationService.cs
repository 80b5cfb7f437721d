/*
 * Builds a service of type "3E" at iid 1 whose characteristics have fixed iids: Identify 2,
 * Manufacturer 3, Model 4, Name 5 and SerialNumber 6. Each reference object is converted with
 * GetCharacteristicData and added in that order. FirmwareRevision at iid 7 is added only when a
 * firmware string is given.
 */
using System.Collections.Generic;
using ZalraNor.References;
using ZalraNor.References.Base;

namespace ZalraNor.HAP.Service;

public class AccessoryInformationService : HAPService
{
    /// <summary>
    /// The base constructor gets an empty reference list, so Characteristics starts empty and is
    /// filled only by the Add calls below.
    /// </summary>
    public AccessoryInformationService(string manufacturerName, string modelName, string accessoryName, string serial, string? firmware = null) : base("3E", 1, new List<ReferenceBase>())
    {
        Identify vIdentify = new()
        {
            Iid = 2,
        };
        Manufacturer vManufacturer = new()
        {
            Iid = 3,
            ManufacturerValue = manufacturerName,
        };
        Model vModel = new()
        {
            Iid = 4,
            ModelValue = modelName,
        };
        Name vName = new()
        {
            Iid = 5,
            NameValue = accessoryName,
        };
        SerialNumber vSerialNumber = new()
        {
            Iid = 6,
            SerialNumberValue = serial,
        };

        Characteristics.Add(vIdentify.GetCharacteristicData());
        Characteristics.Add(vManufacturer.GetCharacteristicData());
        Characteristics.Add(vModel.GetCharacteristicData());
        Characteristics.Add(vName.GetCharacteristicData());
        Characteristics.Add(vSerialNumber.GetCharacteristicData());

        // With firmware null, the service has five characteristics and iid 7 is left unused.
        if(firmware != null)
        {
            FirmwareRevision vFirmware = new()
            {
                Iid = 7,
                FirmwareRevisionValue = firmware,
            };
            Characteristics.Add(vFirmware.GetCharacteristicData());
        }
    }
}
