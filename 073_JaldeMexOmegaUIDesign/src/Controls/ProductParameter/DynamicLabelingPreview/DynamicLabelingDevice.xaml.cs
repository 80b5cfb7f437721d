/*
 * Code-behind that only loads the device control's XAML layout; the control has no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    /// <summary>
    /// Interaction logic for DynamicLabelingDevice.xaml
    /// </summary>
    public partial class DynamicLabelingDevice : UserControl
    {
        public DynamicLabelingDevice()
        {
            InitializeComponent();
        }
    }
}
