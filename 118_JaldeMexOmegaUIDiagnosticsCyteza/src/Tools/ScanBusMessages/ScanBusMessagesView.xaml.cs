/*
 * Keeps the bus message grid scrolled to its newest row and tells the view model when the view is
 * hidden. The view model is read from DataContext at Loaded, where the collection handler is
 * attached; Unloaded removes it, so a reload reattaches it.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusMessages
{
   /// <summary>
   /// Interaction logic for ScanBusMessagesView.xaml
   /// </summary>
   public partial class ScanBusMessagesView : UserControl
   {
      private ScanBusMessagesViewModel viewModel;

      public ScanBusMessagesView()
      {
         this.InitializeComponent();
            
         this.Loaded += OnLoaded;
         this.Unloaded += OnUnloaded;

         this.IsVisibleChanged += OnIsVisibleChanged;
      }

      private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
      {
         // Only the change to hidden calls LeaveView; becoming visible again does nothing here.
         if (!(bool)dependencyPropertyChangedEventArgs.NewValue)
         {
            this.viewModel.LeaveView();
         }
      }

      private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
      {
         this.viewModel = (ScanBusMessagesViewModel)this.DataContext;
         this.viewModel.ScanBusMessages.CollectionChanged += ScanBusMessagesOnCollectionChanged;
      }

      private void ScanBusMessagesOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
      {
         if (this.ScanBusMessagesDataGrid.Items.Count > 0)
         {
            // The grid's first visual child is expected to be a decorator wrapping the
            // ScrollViewer; with another template the check fails and no scroll happens.
            if (System.Windows.Media.VisualTreeHelper.GetChild(this.ScanBusMessagesDataGrid, 0) is Decorator decorator)
            {
               (decorator.Child as ScrollViewer)?.ScrollToEnd();
            }
         }
      }

      private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
      {
         this.viewModel.ScanBusMessages.CollectionChanged -= ScanBusMessagesOnCollectionChanged;
      }
   }
}
