/*
 * One accessory, serialized with its identifier as "aid" and its services as "services"; the
 * constructor stores the id and starts an empty service list.
 */
using ZalraNor.HAP.Service;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalraNor.HAP
{
    public class Accessory
    {
        [JsonProperty(PropertyName = "aid")]
        public uint Aid { get; set; }

        [JsonProperty(PropertyName = "services")]
        public List<HAPService> Services { get; set; }

        public Accessory(uint aid)
        {
            Aid = aid;
            Services = new List<HAPService>();
        }


    }

}
