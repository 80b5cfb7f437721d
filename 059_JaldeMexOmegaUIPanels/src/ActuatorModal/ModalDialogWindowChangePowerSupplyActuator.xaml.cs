/*
 * Modal catalog dialog used when changing a power-supply actuator. It shows the power-supply
 * catalog view model, dims the owner window during the modal loop, and saves the picked product in
 * SelectedActuator before closing. Callers run ShowModalDialog and then read SelectedActuator,
 * which remains null when the close button ends the dialog.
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
    /// Interaction logic for ModalDialogWindowChangePowerSupplyActuator.xaml
    /// </summary>
    public partial class ModalDialogWindowChangePowerSupplyActuator : Window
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
        /// The pick is stored before closing so that it is in place when ShowDialog returns to the
        /// caller.
        /// </summary>
        private void AddActuatorExecute(CatalogProductViewModel addedActuator)
        {
            SelectedActuator = addedActuator;
            close();
        }
        public CatalogProductViewModel SelectedActuator { get; private set; }


        public ModalDialogWindowChangePowerSupplyActuator(Window owner, ActuatorCatalogPowerSupplyViewModel actuatorCatalogViewModel, double width, double height)
        {
            InitializeComponent();
            MaxHeight = height;
            MaxWidth = width;
            ActuatorCatalogControl.Width = width;
            // Subtracts the 40-unit header; for example, a height of 700 leaves 660 for the
            // catalog.
            ActuatorCatalogControl.Height = height - DialogHeader.Height;
            if (owner != null)
                Owner = owner;

            // Starts every opening with an empty search, even if the same view model was searched
            // before.
            actuatorCatalogViewModel.SearchString = string.Empty;
            DataContext = actuatorCatalogViewModel;

            CloseButton.Click += OnRequestClose;
        }

        // Dim the Main Owner window 
        public bool ShowModalDialog()
        {
            // Needs an Owner whose Content is a FrameworkElement. The dimming adorner covers it
            // only while ShowDialog runs and is taken off afterwards.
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
