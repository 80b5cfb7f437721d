/*
 * JSON model of a service: its type, its iid and its characteristics list.
 */
using System;
using System.Collections.Generic;
using ZalraNor.References.Base;
using Newtonsoft.Json;

namespace ZalraNor.HAP.Service;

public class HAPService
{
    [JsonProperty(PropertyName = "iid")]
    public uint Iid { get; set; }

    [JsonProperty(PropertyName = "type")]
    public string Type { get; set; }

    [JsonProperty(PropertyName = "characteristics")]
    public List<HAPCharacteristic> Characteristics { get; set; }

    /// <summary>
    /// Converts each reference in list order with GetCharacteristicData. Subclasses that pass an
    /// empty list add their characteristics after this constructor runs.
    /// </summary>
    public HAPService(string type, uint iid, List<ReferenceBase> references)
    {
        Type = type;
        Iid = iid;
        Characteristics = new List<HAPCharacteristic>();

        foreach(var vReference in references)
        {
            var vData = vReference.GetCharacteristicData();

            // References that return null are skipped, so the list can end up shorter than the
            // input.
            if(vData != null)
            {
                Characteristics.Add(vData);
            }
        }
    }
}
