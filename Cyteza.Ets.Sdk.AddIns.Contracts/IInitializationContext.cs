using System.AddIn.Contract;
using System.Xml;
using Cyteza.Ets.Common.Resources;

namespace Cyteza.Ets.Sdk.AddIns.Contracts
{
    /// <summary>
    /// What the host hands to an add-in when it initializes it; Project is the object-model project.
    /// </summary>
    public interface IInitializationContext : IContract
    {
        object Project { get; }
        IEtsResources Resources { get; }
        XmlDocument Configuration { get; }
        XmlDocument UserConfiguration { get; }
        IHostNotification HostNotification { get; }
        string AddinId { get; }
    }
}
