/*
 * Modal dialog that picks an existing actuator from a list bound to the master actuators view
 * model rather than from a catalog. Pressing the mouse on a list item stores that actuator in
 * SelectedActuator and closes the window at once. The owner window is dimmed while the dialog is
 * open, and SelectedActuator stays null if the close button is used.
 */
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using JaldeMex.Omega.UI.Panels.Actuators;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Window = System.Windows.Window;

namespace JaldeMex.Omega.UI.Panels.ActuatorModal
{
    /// <summary>
    /// Interaction logic for ModalDialogWindowSelectActuator.xaml
    /// </summary>
    public partial class ModalDialogWindowSelectActuator : Window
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
        /// Sets the result before closing, so the caller can read it as soon as ShowModalDialog
        /// returns.
        /// </summary>
        private void AddActuatorExecute(CatalogProductViewModel addedActuator)
        {
            SelectedActuator = addedActuator;
            close();
        }
        public CatalogProductViewModel SelectedActuator { get; private set; }

        /// <summary>
        /// The view model is used as given; no search text is reset here.
        /// </summary>
        public ModalDialogWindowSelectActuator(Window owner, MasterActuatorsViewModel actuatorsViewModel, double width, double height)
        {
            InitializeComponent();
            MaxHeight = height;
            MaxWidth = width;
            ActuatorListView.Width = width;
            // The list takes the height left below the 40-unit header; for example, a height of
            // 600 gives 560.
            ActuatorListView.Height = height - DialogHeader.Height;
            if (owner != null)
                Owner = owner;

            DataContext = actuatorsViewModel;

            CloseButton.Click += OnRequestClose;
        }

        // Dim the Main Owner window 
        public bool ShowModalDialog()
        {
            // Needs an Owner whose Content is a FrameworkElement. The adorner dims it until the
            // modal loop ends and is then removed.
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

        private void ActuatorCatalogControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ListBoxItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Uses the preview event, so the pick happens as soon as the button goes down. Items
            // that are not ActuatorViewModel are ignored, and an ActuatorViewModel is passed on as
            // a CatalogProductViewModel.
            var listItem = ((ListBoxItem)sender).Content as ActuatorViewModel;
            if (listItem != null)
                AddActuatorExecute(listItem) ;
        }

        #region "MOUSE EVENT"
        /// <summary>
        /// Shows the hand cursor while the pointer is over the list and the arrow again once it
        /// leaves.
        /// </summary>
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
