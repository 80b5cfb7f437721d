/*
 * Code-behind for an empty icon user control; it only loads its XAML.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FourInchTouchIcons.xaml
    /// </summary>
    public partial class FourInchTouchIcons : UserControl
    {
        public FourInchTouchIcons()
        {
            InitializeComponent();
        }
    }
}
