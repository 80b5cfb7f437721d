/*
 * The basic parameter panel of the product selected on the design screen. Like the advanced
 * parameter dialog, it sends combo-box and text-box edits to the view model's ParamSelectionChanged
 * command and a preset change to its preset handler; check boxes run the command themselves. The
 * device parameters button opens the advanced parameter dialog on the same product, processor and
 * helpers, and the panel reads the core again when the dialog closes.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Design.Resources;

namespace JaldeMex.Omega.UI.Design.Parameters
{
    public partial class ProductParametersView : UserControl
    {
        public ProductParametersView()
        {
            InitializeComponent();
        }

        private ProductParametersViewModel ViewModel => DataContext as ProductParametersViewModel;

        private void Param_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A first selection (the template being filled) has no previous item and applies
            // nothing.
            if (!IsLoaded || ViewModel == null || e.AddedItems.Count == 0 || e.RemovedItems.Count == 0)
                return;
            var parameter = (sender as FrameworkElement)?.DataContext as ProductParameters;
            if (ViewModel.ParamSelectionChangedCanExecute(parameter))
                ViewModel.ParamSelectionChanged.Execute(parameter);
        }

        private void ParameterTextBox_SaveValue(object sender, RoutedEventArgs e)
        {
            if (e is SaveValueEventArgs args && ViewModel != null && ViewModel.ParamSelectionChangedCanExecute(args.Parameters))
                ViewModel.ParamSelectionChanged.Execute(args.Parameters);
        }

        private void Preset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a choice among the shown page's presets: switching pages replaces the list.
            var vm = ViewModel;
            if (vm == null || e.RemovedItems.Count == 0 || !(e.RemovedItems[0] is ComboItem previous)
                || vm.SelectedBasicParameter?.Preset?.PossibleItems.Contains(previous) != true)
                return;
            if (vm.PresetSelectionChangedCanExecute(previous))
                vm.PresetSelectionChangedExecute(previous);
        }

        private void AdvancedParameters_Click(object sender, RoutedEventArgs e)
        {
            var vm = ViewModel;
            if (vm == null)
                return;
            var dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            dialogService.ShowDialog(new AdvancedDeviceParameters(vm.SelectedProduct, vm.SelectedFloor, vm.Proc, vm.LinkHelper, vm.ChannelHelper),
                true, Resources_Design.txtDeviceParameters, DialogServiceButtons.Close);
            vm.RefreshParamsFromAdvanced();
        }
    }
}
