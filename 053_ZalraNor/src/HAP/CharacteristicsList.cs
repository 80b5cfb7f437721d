/*
 * JSON body that holds characteristics under "characteristics" and an optional "pid"; the list
 * starts empty and pid stays null unless it is set.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalraNor.HAP
{
    public class CharacteristicsList
    {
        [JsonProperty(PropertyName = "characteristics")]
        public List<HAPCharacteristic> Characteristics { get; set; }

        [JsonProperty(PropertyName = "pid")]
        public ulong? PID { get; set; }

        public CharacteristicsList()
        {
            Characteristics = new();
        }
    }
}
