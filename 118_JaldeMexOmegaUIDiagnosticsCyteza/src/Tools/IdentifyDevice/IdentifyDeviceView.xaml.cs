/*
 * Passes visibility changes on to its view model, but only while a tool view model is selected, so
 * the selected tool learns when it is shown or hidden. The view model is read from DataContext on
 * load, and the null check covers visibility changes that arrive before that.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice;

public partial class IdentifyDeviceView : UserControl
{
    private IdentifyDeviceViewModel viewModel;

    public IdentifyDeviceView()
    {
        InitializeComponent();

        Loaded += OnLoaded;
        IsVisibleChanged += OnIsVisibleChanged;

    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        viewModel = (IdentifyDeviceViewModel) DataContext;
    }

    private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
        var isNowVisible = (bool)dependencyPropertyChangedEventArgs.NewValue;
        if (viewModel?.SelectedViewModel != null)
        {
            viewModel.DiagnosticToolChanged(isNowVisible);
        }
    }
}
