/*
 * The bundle passed to IEts4AddIn.Initialize: the project, resources, both XML configurations, and
 * the host notification and dialog services the add-in calls back through.
 */
using System.Xml;
using Cyteza.Ets.Common.Resources;
using Cyteza.Ets.Sdk.Project;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IInitializationContext
    {
        Project.Project Project { get; }
        IEtsResources Resources { get; }
        XmlDocument Configuration { get; }
        XmlDocument UserConfiguration { get; }
        IHostNotification HostNotification { get; }
        IDialogService DialogService { get; }
    }
}
