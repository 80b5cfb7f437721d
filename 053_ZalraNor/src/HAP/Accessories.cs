/*
 * JSON container that serializes its accessories under the "accessories" key; the constructor
 * starts with an empty list.
 */
using ZalraNor.HAP.Service;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalraNor.HAP
{
    public class Accessories
    {
        [JsonProperty(PropertyName = "accessories")]
        public List<Accessory> AccessoriesList { get; set; }

        public Accessories()
        {
            AccessoriesList = new();
        }

    }
}
