/*
 * Holds an icon bound through IconRepresentation and a command that selects it: executing
 * MouseClickCommand marks the representation as selected and clears the IsSelected flag of every
 * channel on its parent device.
 */
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter
{
    /// <summary>
    /// Logique d'interaction pour ProductParameterIconControl.xaml
    /// </summary>
    public partial class ProductParameterIconControl : UserControl
    {
        public static readonly DependencyProperty IconRepresentationProperty = DependencyProperty.Register("IconRepresentation", typeof(ProductIconRepresentation), typeof(ProductParameterIconControl));
        public ProductIconRepresentation IconRepresentation
        {
            get
            {
                return (ProductIconRepresentation)GetValue(IconRepresentationProperty);
            }
            set
            {
                SetValue(IconRepresentationProperty, value);
            }
        }
        private ICommand mouseClickCommand;
        public ICommand MouseClickCommand
        {
            get
            {
                // The command is created on the first read and then reused, so every binding to
                // MouseClickCommand gets the same instance.
                return mouseClickCommand ?? (mouseClickCommand = new DelegateCommand(ImageSelectedExecute));
            }
        }
        public ProductParameterIconControl()
        {
            InitializeComponent();
        }

        #region Image selected methods/command
        private void ImageSelectedExecute()
        {
            // The null-conditional makes the whole test false when IconRepresentation is null, so
            // executing the command before the property is set does nothing; a parent device whose
            // Device is null does nothing either.
            if(IconRepresentation?.Parentdevice.Device!=null)
            {
                IconRepresentation.IsSelected = true;
                // ToList copies the channels into a List so List.ForEach can run; the icon ends
                // selected while every channel of the same device ends unselected.
                IconRepresentation.Parentdevice.Channels.ToList().ForEach(c => c.IsSelected = false);
            }
        }

        #endregion
    }
}
