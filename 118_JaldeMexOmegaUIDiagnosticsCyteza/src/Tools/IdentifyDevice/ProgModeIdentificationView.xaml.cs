/*
 * Ties the view's lifecycle to its view model: on Loaded it takes the DataContext and starts a
 * line scan when the view was opened from the wizard, and when such a view is hidden it resets the
 * view model.
 */
using System.Windows;
using System.Windows.Controls;

using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;


using JaldeMex.Omega.Services.Standalone;
using Welsaria.Omega.Core.Configuration.Ets;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using ServiceModel = Welsaria.Omega.Core.Model;
using PlateformModel = Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Services.Standalone;
using JaldeMex.Omega.Common.Controls;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice
{
    /// <summary>
    /// Logique d'interaction pour ProgModeIdentificationView.xaml
    /// </summary>
    public partial class ProgModeIdentificationView : UserControl
    {
        private ProgModeIdentificationViewModel viewModel;

        public ProgModeIdentificationView()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
            this.IsVisibleChanged += OnIsVisibleChanged;
        }

        /// <summary>
        /// Before Loaded, viewModel is null, so visibility changes are ignored; only a change to
        /// hidden triggers the cleanup.
        /// </summary>
        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var newVisibility = (bool)dependencyPropertyChangedEventArgs.NewValue;
            if (viewModel != null && viewModel.OpenedFromWizard && !newVisibility)
                viewModel.CleanOnBack();
        }


        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // DataContext must already be a ProgModeIdentificationViewModel when Loaded fires; the
            // cast and the next line depend on it.
            viewModel = (ProgModeIdentificationViewModel)DataContext;

            if (viewModel.OpenedFromWizard)
                viewModel.ScanLineStart();
        }
    }
}
