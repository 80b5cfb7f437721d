/*
 * Shapes for deserializing the setup/devices/ reply with System.Text.Json. JsonPropertyName maps
 * each JSON field, and every property is nullable, so fields missing from the reply stay null.
 */
using System.Text.Json.Serialization;

namespace RenriLia.Somfy.Driver.JSONClasses;

public class SomfyDevice
{
    /// <summary>
    /// Attributes and states share one shape: a name, a type number and a value.
    /// </summary>
    [JsonPropertyName(@"attributes")] public SomfyDeviceStateOrAttribute[]? Attributes { get; set; }

    [JsonPropertyName(@"available")] public bool? Available { get; set; }

    [JsonPropertyName(@"deviceURL")] public string? DeviceURL { get; set; }

    [JsonPropertyName(@"enabled")] public bool? Enabled { get; set; }

    [JsonPropertyName(@"controllableName")]
    public string? ControllableName { get; set; }

    [JsonPropertyName(@"definition")] public SomfyDeviceDefinition? Definition { get; set; }

    [JsonPropertyName(@"label")] public string? Label { get; set; }

    [JsonPropertyName(@"states")] public SomfyDeviceStateOrAttribute[]? States { get; set; }
}

public class SomfyDeviceCommand
{
    [JsonPropertyName(@"commandName")] public string? CommandName { get; set; }

    [JsonPropertyName(@"nparams")] public int? Nparams { get; set; }
}

public class SomfyDeviceDefinition
{
    [JsonPropertyName(@"commands")] public SomfyDeviceCommand[]? Commands { get; set; }

    [JsonPropertyName(@"uiClass")] public string? UIClass { get; set; }
}

public class SomfyDeviceStateOrAttribute
{
    [JsonPropertyName(@"name")] public string? Name { get; set; }

    [JsonPropertyName(@"type")] public int? Type { get; set; }

    /// <summary>
    /// Because Value is typed object, System.Text.Json fills it with a JsonElement, which consumers
    /// must read by its kind.
    /// </summary>
    [JsonPropertyName(@"value")] public object? Value { get; set; }
}
