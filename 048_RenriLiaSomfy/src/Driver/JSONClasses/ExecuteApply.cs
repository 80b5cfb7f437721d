/*
 * Request body for exec/apply/: a labelled execution holding actions, each addressing one device
 * URL with its commands and their parameters.
 */
using System.Text.Json.Serialization;

namespace RenriLia.Somfy.Driver.JSONClasses;

public class SomfyExecuteApply
{
    [JsonPropertyName(@"label")] public string? Label { get; set; }
    [JsonPropertyName(@"actions")] public SomfyExecuteApplyAction[]? Actions { get; set; }
}

public class SomfyExecuteApplyAction
{
    [JsonPropertyName(@"commands")] public SomfyExecuteApplyCommand[]? Commands { get; set; }
    [JsonPropertyName(@"deviceURL")] public string? DeviceURL { get; set; }
}

public class SomfyExecuteApplyCommand
{
    [JsonPropertyName(@"name")] public string? Name { get; set; }
    /// <summary>
    /// Serialized as a JSON array of the given objects, and omitted when null.
    /// </summary>
    [JsonPropertyName(@"parameters")] public object[]? Parameters { get; set; }
}
