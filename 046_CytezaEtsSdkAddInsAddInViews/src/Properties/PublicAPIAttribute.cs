using System;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews.Properties
{
    /// <summary>
    /// Marks a type as part of the public add-in API (kept stable for add-ins built against it).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PublicAPIAttribute : Attribute
    {
    }
}
