/*
 * Holds a fixed table that links each internal device model code to the catalogue references it is
 * sold under and to a display name, and answers lookups in both directions over it. A catalogue
 * reference is first turned into the internal model code, which can then be turned into the
 * display name. Both searches walk the table from the top and stop at the first match, so the
 * order of entries decides the result whenever a value appears in more than one entry.
 */
using System.Linq;
using System.Collections.Generic;

using JaldeMex.Omega.Zigbee.Devices.Models;

namespace JaldeMex.Omega.Zigbee.Helpers
{
    /// <summary>
    /// Static lookup holder whose members all share the single Models table, built once when the
    /// class is first used.
    /// </summary>
    public static class Hybrid
    {
        /// <summary>
        /// Each entry pairs one ModelHybrid code with its catalogue references and a Name. Values
        /// are not unique across entries: "FLS/AIRLINK/4" appears twice with "550Dx001" in both
        /// lists, and "E8331DST" is listed under both "E8331DST300ZB" and "E8331DST350ZB", so a
        /// lookup of "E8331DST" always yields "E8331DST300ZB" because that entry comes first.
        /// Readonly fixes only the reference, so entries can still be added or removed, and every
        /// later lookup sees the change.
        /// </summary>
        public static readonly List<DeviceModel> Models = new List<DeviceModel>()
        {
            new DeviceModel()
            {
                // Some reference lists repeat the entry's own ModelHybrid, as here, so passing
                // "CCT591011_AS" to WelsariaModelToHybridModel returns it unchanged. References are
                // compared as whole strings, so a combined form such as "NU3537xx / S5x0530"
                // matches only when that entire text is given, and "x" characters match only
                // themselves, not any character.
                ModelHybrid = "CCT591011_AS",
                ModelsDravanor = new [] { "550B1023", "CCT591011_AS", "CCT591012" },
                Name = "Wiser Window/Door Sensor"
            },
            new DeviceModel()
            {
                ModelHybrid = "CCT592011_AS",
                ModelsDravanor = new [] { "550B1021", "CCT592011_AS", "CCT592012" },
                Name = "Wiser Water Leakage Sensor"
            },
            new DeviceModel()
            {
                ModelHybrid = "CCT595011_AS",
                ModelsDravanor = new [] { "550B1022", "CCT595011_AS", "CCT595012" },
                Name = "Wiser Motion Sensor"
            },
            new DeviceModel()
            {
                ModelHybrid = "CCT593011_AS",
                ModelsDravanor = new [] { "550B1024", "CCT593011_AS", "CCT593012" },
                Name = "Wiser Temperature/Humidity Sensor"
            },
            new DeviceModel()
            {
                ModelHybrid = "FLS/AIRLINK/4",
                ModelsDravanor = new [] { "550Dx001", "NU5571xx", "NU5571xxW / S5x0531" },
                Name = "Wiser Wireless 4 Button Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8332RWMZB",
                ModelsDravanor = new [] { "E8332RWMZB_Wx" },
                Name = "Wiser AvatarOn 2K Freelocate"
            },
            new DeviceModel()
            {
                ModelHybrid = "FLS/SYSTEM-M/4",
                ModelsDravanor = new [] { "MEG5001-xx00", "MTN5001-xx00", "WDE002906", "WDE002924" },
                Name = "Wiser Wireless 4 Button Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "FLS/AIRLINK/4",
                ModelsDravanor = new [] { "550Dx001", "NU5571xx-2g", "NU5571xxW-2g/S5x0531" },
                Name = "Wiser Wireless 4 Button Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8334RWMZB",
                ModelsDravanor = new [] { "E8334RWMZB_Wx" },
                Name = "Wiser AvatarOn 4K Freelocate"
            },
            new DeviceModel()
            {
                ModelHybrid = "FLS/SYSTEM-M/4",
                ModelsDravanor = new [] { "MEG5001-xx00-2g", "MTN5001-xx00-2g", "WDE002906", "WDE002924" },
                Name = "Wiser Wireless 4 Button Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "SOCKET/OUTLET/1",
                ModelsDravanor = new [] { "MEG2380-xxxx", "NU5557xx", "MTN2380-xxxx", "WDE00x172", "S5x0559", "NU5559xx" },
                Name = "Wiser Single Socket Outlet"
            },
            new DeviceModel()
            {
                ModelHybrid = "SOCKET/OUTLET/2",
                ModelsDravanor = new [] { "WDE00xxxx" },
                Name = "Wiser Double Socket Outlet"
            },
            new DeviceModel()
            {
                ModelHybrid = "SmartPlug",
                ModelsDravanor = new [] { "CCTFR6500", "CCTFR6501" },
                Name = "Smart Plug"
            },
            new DeviceModel()
            {
                ModelHybrid = "SMARTPLUG/1",
                ModelsDravanor = new [] { "CCT711119" },
                Name = "Wiser Smart Plug"
            },
            new DeviceModel()
            {
                ModelHybrid = "PUCK/DIMMER/1",
                ModelsDravanor = new [] { "550B1012", "CCT5010-0001", "CCT5010-0001_AS", "CCT5010-0002", "CCT5010-0002W", "MEG5010-0001" },
                Name = "Micro Module Dimmer"
            },
            new DeviceModel()
            {
                ModelHybrid = "PUCK/SWITCH/1",
                ModelsDravanor = new [] { "CCT5011-0002W / MEG5011-0001", "CCT5011-0002W / CCT5011-0001", "CCT5011-000x", "CCT5011-0001_AS", "550B1011" },
                Name = "Micro Module Light Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "PUCK/SHUTTER/1",
                ModelsDravanor = new [] { "550B1013", "CCT5015-0001", "CCT5015-0002", "CCT5015_0002W", "MEG5015-0001" },
                Name = "Micro Module Shutter"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8331SRY800ZB",
                ModelsDravanor = new [] { "E8331SRY" },
                Name = "Wiser AvatarOn 1G Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "A3N31SR800ZB_xx_C1",
                ModelsDravanor = new [] { "E8631SR800ZB" },
                Name = "Wiser AvatarOn 1 Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "NHPB/SWITCH/1",
                ModelsDravanor = new [] { "NU3537xx / S5x0530", "NU3537xx / NU3538xx", "WDE00x348" },
                Name = "1 Gang Switch (1 Relay)"
            },
            new DeviceModel()
            {
                ModelHybrid = "NHPB/SWITCH/1",
                ModelsDravanor = new [] { "NU3537xx / S5x0530", "NU3537xx / NU3538xx", "WDE00x348" },
                Name = "1 Gang Switch (1 Relay)"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8332SRY800ZB",
                ModelsDravanor = new [] { "E8332SRY" },
                Name = "Wiser AvatarOn 2G Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "A3N32SR800ZB_xx_C1",
                ModelsDravanor = new [] { "E8632SR800ZB" },
                Name = "Wiser AvatarOn 2 Switches"
            },
            new DeviceModel()
            {
                ModelHybrid = "2GANG/SWITCH/2",
                ModelsDravanor = new [] { "MEG51x2-0000+MEG5126-xx00", "MTN51x2-0000+MTN5126-xx00" },
                Name = "2 Gang Switch (2 Relays)"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8333SRY800ZB",
                ModelsDravanor = new [] { "E8333SRY" },
                Name = "Wiser AvatarOn 3G Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "A3N33SR800ZB_xx_C1",
                ModelsDravanor = new [] { "E8633SR800ZB" },
                Name = "Wiser AvatarOn 3 Switches"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8331DST300ZB",
                ModelsDravanor = new [] { "E8331DST" },
                Name = "Wiser AvatarOn 1G Dimmer"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8331DST350ZB",
                ModelsDravanor = new [] { "E8331DST" },
                Name = "Wiser AvatarOn 1G Dimmer"
            },
            new DeviceModel()
            {
                ModelHybrid = "NHPB/DIMMER/1",
                ModelsDravanor = new [] { "NU3515xx / S5x0522", "NU3515xx / NU3517xx", "WDE00x386" },
                Name = "1 Gang Dimmer (1 Channel)"
            },
            new DeviceModel()
            {
                ModelHybrid = "1GANG/1-10V/1",
                ModelsDravanor = new [] { "MEG5180-0000+MEG5116-xx00", "MTN5180-0000+MTN5116-xx00" },
                Name = "1 Gang 1-10V"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8332DST350ZB",
                ModelsDravanor = new [] { "E8332DST" },
                Name = "Wiser AvatarOn 2G Dimmer"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8332DST400ZB",
                ModelsDravanor = new [] { "E8332DST" },
                Name = "Wiser AvatarOn 2G Dimmer"
            },
            new DeviceModel()
            {
                ModelHybrid = "NHROTARY/DIMMER/1",
                ModelsDravanor = new [] { "NU3516xx / S5x0513", "NU3516xx / NU3518xx", "WDE00x388" },
                Name = "Rotary Dimmer (1 Channel)"
            },
            new DeviceModel()
            {
                ModelHybrid = "1GANG/DALI/1",
                ModelsDravanor = new [] { "MEG5185-0000+MEG5116-xxxx" },
                Name = "1 Gang DALI (1 Channel)"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8331SCN200ZB",
                ModelsDravanor = new [] { "E8331SCN" },
                Name = "Wiser AvatarOn 1G Curtain SW"
            },
            new DeviceModel()
            {
                ModelHybrid = "E8332SCN300ZB",
                ModelsDravanor = new [] { "E8332SCN" },
                Name = "Wiser AvatarOn 2G Curtain SW"
            },
            new DeviceModel()
            {
                ModelHybrid = "iTRV",
                ModelsDravanor = new [] { "CCTFR6100", "CCTFR6100Z3" },
                Name = "Wiser Radiator Thermostat"
            },
            new DeviceModel()
            {
                ModelHybrid = "Thermostat",
                ModelsDravanor = new [] { "CCTFR6400" },
                Name = "Wiser Thermostat"
            },
            new DeviceModel()
            {
                ModelHybrid = "W599001",
                ModelsDravanor = new [] { "550B1027", "CCT599001" },
                Name = "Wiser Smoke Alarm"
            },
            new DeviceModel()
            {
                ModelHybrid = "W599501",
                ModelsDravanor = new [] { "550B1028", "CCT599501" },
                Name = "Wiser Smoke Alarm (230V)"
            },
            new DeviceModel()
            {
                ModelHybrid = "NHMOTION/SWITCH/1",
                ModelsDravanor = new [] { "545Dx306", "NU3526xx", "WDE00x367" },
                Name = "Motion Sensor Switch"
            },
            new DeviceModel()
            {
                ModelHybrid = "NHMOTION/DIMMER/1",
                ModelsDravanor = new [] { "545Dx111", "NU3527xx", "WDE00x374" },
                Name = "Motion Sensor Dimmer"
            },
        };

        /// <summary>
        /// Returns the ModelHybrid of the first entry whose ModelsDravanor list holds model exactly;
        /// unlike HybridModelToHybridName it has no fallback value and throws instead.
        /// </summary>
        public static string WelsariaModelToHybridModel(string model)
        {
            // Contains uses ordinal, case-sensitive equality, so "cct591012" finds nothing while
            // "CCT591012" matches the first entry and gives "CCT591011_AS". A null model matches
            // no entry, since no reference list holds null.
            var deviceModel = Models.FirstOrDefault(m => m.ModelsDravanor.Contains(model));

            if (deviceModel == null)
            {
                // Raised for any reference missing from the table, null included, so callers must
                // catch it or only pass references known to be listed.
                throw new System.InvalidOperationException("Could not find device model for " + model + "!");
            }

            // Only the code is returned; the entry's Name can be fetched afterwards with
            // HybridModelToHybridName.
            return deviceModel.ModelHybrid;
        }

        /// <summary>
        /// Maps an internal model code to its display name and never throws: codes not in the
        /// table, and null, give "unknown".
        /// </summary>
        public static string HybridModelToHybridName(string modelHybrid)
        {
            // String == is ordinal and case-sensitive, so "SmartPlug" and "SMARTPLUG/1" are
            // separate entries, giving "Smart Plug" and the other entry's own name. Where several
            // entries share a code, such as "NHPB/SWITCH/1", the first entry's Name is returned.
            var deviceModel = Models.FirstOrDefault(m => m.ModelHybrid == modelHybrid);

            if (deviceModel != null)
            {
                return deviceModel.Name;
            }

            // The fallback is a fixed text, so the method never returns null.
            return "unknown";
        }
    }
}
