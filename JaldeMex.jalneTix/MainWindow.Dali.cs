/*
 * The DALI screen of the main window: one tab per DALI gateway of the project, that is per bus
 * device whose functions are DALI groups (their channels are named group-N, d1-group-N, ...).
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Dali.Controls;
using JaldeMex.Omega.UI.Dali.Cyteza;
using Welsaria.Omega.Core.Design;

namespace JaldeMex.jalneTix
{
    public partial class MainWindow
    {
        private UIElement CreateDaliGateways(OmegaProject project)
        {
            var imageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            var tabs = new TabControl();
            foreach (var device in project.Installation.GetBusDevices())
            {
                var gateway = new DaliGatewayViewModel(device, Strings.IaToString(device.PhysicalDevice))
                {
                    Id = device.Id,
                    Name = device.Name,
                    ParentName = device.Domain?.Name,
                    Model = device.CatalogProduct?.Model,
                    DeviceModel = device.CatalogProduct,
                    Icon = device.Reference != null ? imageHelper.LoadImage(device.Reference) : imageHelper.GetDefaultImage(),
                };
                try
                {
                    gateway.Refresh();
                }
                catch (DaliException)
                {
                    // Group functions on a model the gateway screen does not know.
                    continue;
                }
                if (gateway.Channels.Any())
                    tabs.Items.Add(new TabItem { Header = device.Name, Content = new DaliGatewayView { DataContext = gateway } });
            }
            return tabs;
        }
    }
}
