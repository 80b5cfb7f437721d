/*
 * Modal catalog dialog for picking an actuator. It shows the catalog bound to the given view
 * model, dims the owner window while it is open, and records the chosen product in
 * SelectedActuator before closing. Callers construct it, call ShowModalDialog and then read
 * SelectedActuator, which stays null if the close button is used.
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
    /// Interaction logic for ModalDialogWindowActuator.xaml
    /// </summary>
    public partial class ModalDialogWindowActuator : Window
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
        /// Stores the pick first, because closing ends ShowDialog and the caller reads
        /// SelectedActuator right after.
        /// </summary>
        private void AddActuatorExecute(CatalogProductViewModel addedActuator)
        {
            SelectedActuator = addedActuator;
            close();
        }
        public CatalogProductViewModel SelectedActuator { get; private set; }


        public ModalDialogWindowActuator(Window owner, ActuatorCatalogViewModel actuatorCatalogViewModel, double width, double height)
        {
            InitializeComponent();
            MaxHeight = height;
            MaxWidth = width;
            ActuatorCatalogControl.Width = width;
            // The catalog fills the space below the 40-unit header; for example, a height of 600
            // leaves 560 for the catalog.
            ActuatorCatalogControl.Height = height - DialogHeader.Height;
            if (owner != null)
                Owner = owner;

            // Resets the search text so each opening starts with an empty search, even when the
            // view model is reused.
            actuatorCatalogViewModel.SearchString = string.Empty;
            DataContext = actuatorCatalogViewModel;

            CloseButton.Click += OnRequestClose;
        }

        // Dim the Main Owner window 
        public bool ShowModalDialog()
        {
            // Needs an Owner whose Content is a FrameworkElement. The adorner drawn over it stays
            // until the modal loop returns and is then removed.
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
