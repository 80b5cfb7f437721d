/*
 * Adds optional double-typed minValue, maxValue and minStep fields to the base characteristic
 * JSON.
 */
using Newtonsoft.Json;

namespace ZalraNor.HAP;

internal class HAPCharacteristicDouble : HAPCharacteristic
{
    [JsonProperty(PropertyName = "minValue")]
    public double? MinValue { get; set; }

    [JsonProperty(PropertyName = "maxValue")]
    public double? MaxValue { get; set; }

    [JsonProperty(PropertyName = "minStep")]
    public double? MinStep { get; set; }
}
