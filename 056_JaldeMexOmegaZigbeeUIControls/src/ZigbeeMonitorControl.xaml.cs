/*
 * Keeps the monitor grid showing its first row as entries arrive, unless the user has scrolled
 * away from the top. The view model is read from DataContext once, in the constructor. On Loaded
 * the control awaits the view model's Load, then subscribes to Entries changes and locates the
 * grid's ScrollViewer. On Unloaded it unsubscribes before calling Unload.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Omega.Zigbee.UI.ViewModels;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    /// <summary>
    /// Interaction logic for ZigbeeMonitorControl.xaml
    /// </summary>
    public partial class ZigbeeMonitorControl : UserControl
    {
        private readonly ZigbeeMonitorControlViewModel _viewModel;
        private ScrollViewer _scrollViewer;

        public ZigbeeMonitorControl()
        {
            Loaded += ZigbeeMonitorControl_Loaded;
            Unloaded += ZigbeeMonitorControl_Unloaded;

            InitializeComponent();

            _viewModel = DataContext as ZigbeeMonitorControlViewModel;
        }

        private void Entries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                ScrollToTop();
            }
        }

        private async void ZigbeeMonitorControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                await _viewModel.Load();
                if (!IsLoaded) return;
                // The handler is attached to the Entries instance present once Load has completed.
                _viewModel.Entries.CollectionChanged -= Entries_CollectionChanged;
                _viewModel.Entries.CollectionChanged += Entries_CollectionChanged;
                // Looked up after Load, once the grid's template has produced its visual tree.
                // Until this runs, ScrollToTop returns without scrolling.
                _scrollViewer = FindScrollViewer(MonitorDataGrid);
            }
        }

        private void ZigbeeMonitorControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.Entries.CollectionChanged -= Entries_CollectionChanged;
                _viewModel?.Unload();
            }
        }

        private void ScrollToTop()
        {
            if (_scrollViewer == null) return;

            // Only scroll if the user hasn't manually scrolled down
            if ((int)_scrollViewer.VerticalOffset == 0 && MonitorDataGrid.Items.Count > 0)
            {
                MonitorDataGrid.ScrollIntoView(MonitorDataGrid.Items[0]);
            }
        }

        /// <summary>
        /// Walks the visual tree depth-first, starting with d itself, and returns the first
        /// ScrollViewer found. Returns null if the subtree has none.
        /// </summary>
        private ScrollViewer FindScrollViewer(DependencyObject d)
        {
            if (d is ScrollViewer) return d as ScrollViewer;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(d); i++)
            {
                var child = FindScrollViewer(VisualTreeHelper.GetChild(d, i));
                if (child != null) return child;
            }

            return null;
        }
    }
}
