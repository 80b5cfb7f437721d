/*
 * One entry of an events fetch reply. Which fields are filled depends on Name, for example
 * DeviceStates for state changes, and State, CommandName and FailureType for command executions.
 */
using System.Text.Json.Serialization;

namespace RenriLia.Somfy.Driver.JSONClasses;

public class SomfyEvent
{
    [JsonPropertyName(@"deviceURL")] public string? DeviceURL { get; set; }

    [JsonPropertyName(@"deviceStates")] public SomfyDeviceStateOrAttribute[]? DeviceStates { get; set; }

    [JsonPropertyName(@"name")] public string? Name { get; set; }

    [JsonPropertyName(@"state")] public string? State { get; set; }

    /// <summary>
    /// Unlike the other fields, this one maps a capitalized JSON key.
    /// </summary>
    [JsonPropertyName(@"CommandName")] public string? CommandName { get; set; }

    [JsonPropertyName(@"failureType")] public string? FailureType { get; set; }
}
