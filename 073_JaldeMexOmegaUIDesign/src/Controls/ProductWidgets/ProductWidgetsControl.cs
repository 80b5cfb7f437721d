/*
 * Saves a device parameter each time a widget's ComboBox selection changes, then marks the
 * controller device's bus as dirty. Each ComboBox belongs to one item of WidgetParameters, and
 * that item, a ProductWidgetParameter, supplies the product, the widget group and the description
 * for the save.
 */
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Controllers;
using JaldeMex.Omega.UI.Design.Parameters;
using JaldeMex.Omega.UI.Design.Widgets;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Controls.ProductWidgets
{
    /// <summary>
    /// Interaction logic for ProductWidgetsControl.xaml 
    /// </summary>
    public partial class ProductWidgetsControl
    {
        private IControllerManager controllerManager;
        public ProductWidgetsControl()
        {
            InitializeComponent();

            // The controller manager is resolved once per control and used for every later
            // selection.
            controllerManager = DIHelper.GetRequiredService<IControllerManager>() as IControllerManager;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is ProductParametersViewModel productParametersViewModel)
            {
                var comboBox = sender as ComboBox;
                var productWidgetParameter = comboBox.DataContext as ProductWidgetParameter;
                if (productWidgetParameter == null)
                {
                    return;
                }
                // SelectedItem.Value is text. When no item is selected or the text is not an
                // integer, nothing is saved or marked.
                int paramValue;
                if (productWidgetParameter.InputParam.SelectedItem == null ||
                    !int.TryParse(productWidgetParameter.InputParam.SelectedItem.Value, out paramValue))
                {
                    return;
                }
                var paramAdditionalValue = productWidgetParameter.InputParam.SelectedItem.AdditionalValue;

                var deviceHelper = new DeviceCustomParameterHelper();
                deviceHelper.SetParameter(productWidgetParameter.ProductId, productWidgetParameter.ProductName,
                                          productWidgetParameter.WidgetGroupId, paramValue, paramAdditionalValue,
                                          productWidgetParameter.Description);

                var busDevice = controllerManager.GetControllerDevice();
                if (busDevice == null)
                {
                    return;
                }
                // The bus is marked only after the parameter has been saved, and only when a
                // controller device exists.
                BusDeviceDesigner.SetBusState(busDevice, BusDeviceBusState.Dirty, false);
            }
        }
    }
}
