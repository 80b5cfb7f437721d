/*
 * Shows one channel of a product as a clickable area. A left click runs MouseClickCommand, which
 * passes the channel to SelectChannelCommand and makes it the only selected channel of its parent
 * device. The owner sets both the channel and the command, with one control for each channel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter
{
    /// <summary>
    /// Interaction logic for ProductParameterChannelControl.xaml 
    /// </summary>
    public partial class ProductParameterChannelControl
    {       
        /// <summary>
        /// Dependency property for <see cref="ChannelViewModel"/>
        /// </summary>
        public static readonly DependencyProperty ChannelProperty = DependencyProperty.Register("ChannelViewModel",
            typeof(ChannelViewModel), typeof(ProductParameterChannelControl));

        /// <summary>
        /// Dependency property for <see cref="SelectChannelCommand"/>
        /// </summary>
        public static readonly DependencyProperty SelectChannnelProperty = DependencyProperty.Register(
            "SelectChannelCommand", typeof(ICommand), typeof(ProductParameterChannelControl));

       
        /// <summary>
        /// Created on the first read of MouseClickCommand and reused after that, so the binding in
        /// the markup always gets the same command.
        /// </summary>
        private ICommand mouseClickCommand;       

        /// <summary>
        /// Instanciate new ProductParameterChannelControl
        /// </summary>
        public ProductParameterChannelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Channel Association
        /// </summary>
        public ChannelViewModel ChannelViewModel
        {
            get { return (ChannelViewModel)GetValue(ChannelProperty); }
            set { SetValue(ChannelProperty, value); }
        }

        /// <summary>
        /// <see cref="ICommand"/> to execute when clicking the UI channel element
        /// </summary>
        public ICommand SelectChannelCommand
        {
            get { return (ICommand)GetValue(SelectChannnelProperty); }
            set { SetValue(SelectChannnelProperty, value); }
        }        

        /// <summary>
        /// <see cref="ICommand"/> called when clicking the UI channel element
        /// </summary>
        public ICommand MouseClickCommand
        {
            get
            {
                return mouseClickCommand ?? (mouseClickCommand = new DelegateCommand(() =>
                    {                                                                   
                        ChannelSelectedExecute();
                    }));
            }
        }
        /// <summary>
        /// Does nothing unless the channel and its parent device's Device are set.
        /// </summary>
        private void ChannelSelectedExecute()
        {
            if (ChannelViewModel?.ParentDevice.Device != null)
            {
                // The outer command runs first, with the channel as its parameter, and only when
                // it is set and CanExecute allows it. The selection flags below change even when
                // it did not run.
                if (SelectChannelCommand != null && SelectChannelCommand.CanExecute(ChannelViewModel))
                {                    
                    SelectChannelCommand.Execute(ChannelViewModel);
                }

                // Clears IsSelected on every other channel of the parent, so after the click this
                // channel is the one selected among them.
                foreach ( var otherChannel in ChannelViewModel.ParentDevice.Channels)
                {
                    if (ChannelViewModel != otherChannel)
                    {
                        otherChannel.IsSelected = false;
                    }
                    
                }

                ChannelViewModel.IsSelected = true;
            }
        }
    }
}
