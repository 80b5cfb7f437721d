/*
 * Modal catalog dialog used when changing a coupler actuator. It binds the coupler catalog view
 * model, dims the owner window while open, and stores the picked product in SelectedActuator just
 * before closing. The caller calls ShowModalDialog and then reads SelectedActuator; a window
 * closed with the close button leaves it null.
 */
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Window = System.Windows.Window;

namespace JaldeMex.Omega.UI.Panels.ActuatorModal
{
    /// <summary>
    /// Interaction logic for ModalDialogWindowChangeCouplerActuator.xaml
    /// </summary>
    public partial class ModalDialogWindowChangeCouplerActuator : Window
    {
        private ICommand addActuator;
        public ICommand AddActuator
        {
            get
            {
                return addActuator ??
                       (addActuator =
                           new DelegateCommand<CatalogProductViewModel>(AddActuatorExecute));
            }
        }
        /// <summary>
        /// Sets the result before Close, since the caller reads it as soon as ShowDialog returns.
        /// </summary>
        private void AddActuatorExecute(CatalogProductViewModel addedActuator)
        {
            SelectedActuator = addedActuator;
            close();
        }
        public CatalogProductViewModel SelectedActuator { get; private set; }


        public ModalDialogWindowChangeCouplerActuator(Window owner, ActuatorCatalogCouplerViewModel actuatorCatalogViewModel, double width, double height)
        {
            InitializeComponent();
            MaxHeight = height;
            MaxWidth = width;
            ActuatorCatalogControl.Width = width;
            // The header's fixed 40 units are subtracted; for example, a height of 500 gives the
            // catalog 460.
            ActuatorCatalogControl.Height = height - DialogHeader.Height;
            if (owner != null)
                Owner = owner;

            // Resets the search so a reused view model does not open with the previous filter
            // text.
            actuatorCatalogViewModel.SearchString = string.Empty;
            DataContext = actuatorCatalogViewModel;

            CloseButton.Click += OnRequestClose;
        }

        // Dim the Main Owner window 
        public bool ShowModalDialog()
        {
            // Needs an Owner whose Content is a FrameworkElement. The dimming adorner stays over
            // it for the whole modal loop and is removed once ShowDialog returns.
            FrameworkElement adornerElement = (FrameworkElement)Owner.Content;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(adornerElement);
            DialogAdorner adorner = new DialogAdorner(adornerElement);
            layer.Add(adorner);
            var bres = ShowDialog().Value;
            if (adorner != null)
                layer.Remove(adorner);
            return bres;
        }


        //handle the closing event
        public void close()
        {
            OnRequestClose(null, null);
        }

        public void OnRequestClose(object sender, EventArgs e)
        {
            this.Close();
        }
        #region "MOUSE EVENT"
        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        #endregion
    }
}
