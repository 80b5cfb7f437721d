/*
 * Hosts the diagnostics screen. The constructor binds a new DiagnosticsCytezaViewModel as DataContext
 * and fills the interface slot, while Loaded and Unloaded drive the view model's Load and Dispose
 * so tool state is restored when shown and saved when hidden.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls.Themes;
using JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza
{
    /// <summary>
    ///  Interaction logic for DiagnosticsCytezaView.xaml
    /// </summary>
    public partial class DiagnosticsCytezaView
    {
        private readonly DiagnosticsCytezaViewModel _viewModel;
        #region Constructors

        public DiagnosticsCytezaView()
        {
            // Each Loaded builds fresh tool view models and each Unloaded saves and unsubscribes,
            // so these two handlers must stay paired.
            Loaded += DiagnosticsCytezaView_Loaded;
            Unloaded += DiagnosticsCytezaView_Unloaded;

            InitializeComponent();
            _viewModel = new DiagnosticsCytezaViewModel();

            DataContext = _viewModel;
            ContentControlSelectInterface.Content = new SelectInterfacePanel();
        }
        #endregion

        #region Events

        private void DiagnosticsCytezaView_Loaded(object sender, RoutedEventArgs e)
        {
            // Load reads the current project and subscribes to the event aggregator, which is
            // skipped under the designer.
            if (ThemesHelper.IsInDesignTime)
            {
                return;
            }
            _viewModel?.Load();
        }

        private void DiagnosticsCytezaView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ThemesHelper.IsInDesignTime)
            {
                return;
            }

            _viewModel?.Dispose();
        }
        #endregion
    }
}
