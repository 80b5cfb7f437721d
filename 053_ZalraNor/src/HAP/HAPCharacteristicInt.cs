/*
 * Adds optional int-typed minValue, maxValue and minStep fields to the base characteristic JSON.
 */
using Newtonsoft.Json;

namespace ZalraNor.HAP;

internal class HAPCharacteristicInt : HAPCharacteristic
{
    [JsonProperty(PropertyName = "minValue")]
    public int? MinValue { get; set; }

    [JsonProperty(PropertyName = "maxValue")]
    public int? MaxValue { get; set; }

    [JsonProperty(PropertyName = "minStep")]
    public int? MinStep { get; set; }
}
