/*
 * Hosts the bill-of-materials grid, gives it a view model built from the project and the topology
 * flag, and records whether the Reports button closed the window.
 */
using JaldeMex.Omega.Services.ProjectManagement;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Bom
{
    /// <summary>
    /// Logique d'interaction pour DesignBomView.xaml
    /// </summary>
    public partial class DesignBomView : UserControl
    {
        public DesignBomView(OmegaProject project, bool fromTopology)
        {
            InitializeComponent();
            DesignBomViewModel vm = new DesignBomViewModel(project, fromTopology);
            DataContext = vm;
            BomReportFlagPlan = false;
        }

        public bool BomReportFlagPlan
        {
            get; set;
        }

        /// <summary>
        /// Sets the flag before closing, so it can still be read on this control after the window
        /// is gone; this assumes the view sits inside a Window.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            BomReportFlagPlan = true;
            Window parent = Window.GetWindow(this);
            parent.Close();
        }

    }
}
