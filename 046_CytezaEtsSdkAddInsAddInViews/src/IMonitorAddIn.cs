/*
 * Monitor add-in contract that receives telegrams to inspect and changes to the project selection.
 */
namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IMonitorAddIn
    {
        void InspectTelegram(ITelegram telegram);
        void ProjectSelectionChanged(Project.Project project);
    }
}
