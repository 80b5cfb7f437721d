using System.Xml;
using Cyteza.Ets.Common.Resources;

namespace Cyteza.Ets.Sdk.AddIns.HostViews
{
    /// <summary>
    /// What the host gives an add-in on initialization (its open object-model project among it).
    /// </summary>
    public interface IInitializationContext
    {
        object Project { get; }
        IEtsResources Resources { get; }
        XmlDocument Configuration { get; }
        XmlDocument UserConfiguration { get; }
        IHostNotification HostNotification { get; }
        string AddinId { get; }
    }
}
