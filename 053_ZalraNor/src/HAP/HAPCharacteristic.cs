/*
 * JSON shape of one characteristic, with each property bound to its short wire name through
 * Newtonsoft attributes.
 */
using System;
using Newtonsoft.Json;

namespace ZalraNor.HAP;

public partial class HAPCharacteristic
{
    [JsonProperty(PropertyName = "iid")]
    public uint Iid { get; set; }

    [JsonProperty(PropertyName = "type")]
    public string Type { get; set; }

    [JsonProperty(PropertyName = "perms")]
    public string[] Permissions { get; set; }

    [JsonProperty(PropertyName = "format")]
    public string Format { get; set; }

    /// <summary>
    /// Typed as object so it can hold whatever kind of value the Format string names.
    /// </summary>
    [JsonProperty(PropertyName = "value")]
    public object Value { get; set; }

    /// <summary>
    /// Nullable, like Aid, Status and R, so the same class can carry fields that only some messages
    /// use.
    /// </summary>
    [JsonProperty(PropertyName = "ev")]
    public bool? EventNotifications { get; set; }

    [JsonProperty(PropertyName = "aid")]
    public uint? Aid { get; set; }

    [JsonProperty(PropertyName = "status")]
    public Int32? Status { get; set; }

    [JsonProperty(PropertyName = "r")]
    public bool? R { get; set; }
}
