/*
 * Lays out the add-controller prompt, controller image, remove button and one expander per
 * settings area.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using JaldeMex.Omega.Services.ProjectManagement;
    using Welsaria.Omega.Core.Model;
    using System.Windows.Controls;

    public partial class ControllerView : UserControl
    {
        public ControllerView(Installation installation, ProjectTypeEnum projectType)
        {
            this.InitializeComponent();
            // The nested sub-views set no DataContext of their own, so they inherit this view
            // model.
            this.DataContext = new ControllerViewModel(installation, projectType);
        }
    }
}
