using System;

namespace Cyteza.Ets.Telemetry.Abstractions.Attributes
{
    /// <summary>
    /// Marks a property of a predefined-keys container as a reserved key that the indexer may not set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PredefinedKeyAttribute : Attribute
    {
    }
}
