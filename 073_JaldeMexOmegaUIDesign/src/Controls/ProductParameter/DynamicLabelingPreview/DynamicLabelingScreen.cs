/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    /// <summary>
    /// Interaction logic for DynamicLabelingScreen.xaml
    /// </summary>
    public partial class DynamicLabelingScreen : UserControl
    {
        public DynamicLabelingScreen()
        {
            InitializeComponent();
        }
    }
}
