/*
 * Shows the advanced parameters of one device through a view model built from it, and commits text
 * parameters when a text box loses keyboard focus. GotFocus remembers the focused parameter, so
 * LostFocus still has one to commit if the box's DataContext is no longer a parameter by then.
 */
using NLog;
using Omega.Core;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using Welsaria.Omega.Core.Asset.Conditions;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    /// <summary>
    /// Logique d'interaction pour AdditionnalDeviceParameters.xaml
    /// </summary>
    public partial class AdditionnalDeviceParameters : UserControl
    {
        private readonly AdditionnalDeviceParametersViewModel deviceParamsViewModel;
        private ProductParameters focusedProductParameters = null;

        public AdditionnalDeviceParameters(CytezaDevice selectedDevice)
        {
            InitializeComponent();
            deviceParamsViewModel = new AdditionnalDeviceParametersViewModel(selectedDevice);
            DataContext = deviceParamsViewModel;
        }

        private void Grid_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request handled stops an enclosing scroll viewer from jumping to
            // whatever child gains focus.
            e.Handled = true;
        }

        /// <summary>
        /// Closes the drop-down as soon as a value is picked.
        /// </summary>
        void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (sender as ComboBox).IsDropDownOpen = false;
        }

        private void TextBox_GotFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!(sender is TextBox tb))
            {
                return;
            }

            if (tb.DataContext is ProductParameters productParameters)
            {
                focusedProductParameters = productParameters;
            }
        }

        private void TextBox_LostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!(sender is TextBox tb))
            {
                return;
            }

            if (tb.DataContext is ProductParameters productParameters)
            {
                // The box's own parameter takes priority; the remembered one is only the fallback.
                deviceParamsViewModel.ParamSelectionChanged.Execute(tb.DataContext);
            }
            else if (focusedProductParameters != null)
            {
                deviceParamsViewModel.ParamSelectionChanged.Execute(focusedProductParameters);
            }
            // Cleared after each focus loss so a later one cannot resend a stale parameter.
            focusedProductParameters = null;
        }
    }
}
