/*
 * Builds the view model for the selected product and floor, then sends combo-box and text-box
 * edits to its ParamSelectionChanged command and preset combo changes to its preset handler. A
 * text-box save runs the command on the dispatcher under a wait cursor and logs any exception. A
 * second dispatcher call at ApplicationIdle then restores focus and the scroll offset captured
 * just before the save.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Design.Domains;
using Welsaria.Omega.Core.Design;
using ITreeHelper = JaldeMex.Omega.Common.Toolkit.ITreeHelper;

namespace JaldeMex.Omega.UI.Design.Parameters
{
    /// <summary>
    /// Interaction logic for AdvancedDeviceParameters.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Gui call for many services.")]
    public partial class AdvancedDeviceParameters : UserControl
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly AdvancedDeviceParameterViewModel _advancedParameterViewModel;
        /// <summary>
        /// The first offset tracks the live scroll position, while the ToRestore copy is only set
        /// when a save runs, so scroll events that follow the save do not overwrite it.
        /// </summary>
        private double _scrollVerticalOffset;
        private double _scrollVerticalOffsetToRestore;
        private ITreeHelper treeHelper;

        internal
            AdvancedDeviceParameters(OmegaProduct.ProductViewModel selectedProduct, FloorViewModel selectedFloor, ActivationProcessor proc,
            OmegaProduct.ILinkHelper linkHelper, IChannelHelper channelHelper)
        {
            InitializeComponent();

            treeHelper = DIHelper.GetRequiredService<ITreeHelper>() as ITreeHelper;
            _advancedParameterViewModel =
                new AdvancedDeviceParameterViewModel(selectedProduct, selectedFloor, proc, linkHelper, channelHelper);
            DataContext = _advancedParameterViewModel;
            _scrollVerticalOffset = 0;
            _scrollVerticalOffsetToRestore = 0;
            ParametersFocusHelper.Init();
        }

        private void Grid_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marks bring-into-view requests as handled at this grid, so they go no further to
            // enclosing containers.
            e.Handled = true;
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Records the offset reported by the raising ScrollViewer, which is the value the next
            // save captures for RestoreScroll.
            if (e.Source is ScrollViewer)
            {
                _scrollVerticalOffset = e.VerticalOffset;
            }
        }

        private void ParameterTextBox_SaveValue(object sender, RoutedEventArgs e)
        {
            // Only SaveValueEventArgs carries the parameters to apply, and any other arguments are
            // ignored.
            SaveValueEventArgs ea = e as SaveValueEventArgs;
            if (ea == null)
            {
                return;
            }

            // Exceptions are logged as fatal and swallowed, so a failed save does not escape the
            // dispatcher callback.
            Dispatcher.BeginInvoke(
                new Action(
                    () =>
                    {
                        try
                        {
                            using (new WaitCursor())
                            {
                                // The offset is captured right before the command runs, so
                                // RestoreScroll reapplies the position the user had at save time.
                                _scrollVerticalOffsetToRestore = _scrollVerticalOffset;
                                _advancedParameterViewModel.ParamSelectionChanged.Execute(ea.Parameters);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Fatal(ex);
                        }
                    }));
            // ApplicationIdle is lower than the default priority of the save above, so focus and
            // scroll are restored only after the save and pending work have run.
            Dispatcher.InvokeAsync(() =>
            {
                ParametersFocusHelper.RestoreFocus();
                RestoreScroll();
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void RestoreScroll()
        {
            // Finds the ScrollViewer created by the tab template by its name, and leaves scrolling
            // unchanged if none is found.
            ScrollViewer scrollViewer =
                (ScrollViewer)treeHelper.FindVisualChildByPropertyName(this, "ScrollViewerParameters");
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToVerticalOffset(_scrollVerticalOffsetToRestore);
            }
        }

        private void PresetSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AdvancedDeviceParameterViewModel vm = (AdvancedDeviceParameterViewModel)DataContext;
            // The removed item is passed, so switching from preset A to preset B hands A to the
            // view model. The call only happens when a previous item exists and the view model
            // allows it.
            if (vm.PresetSelectionChangedCanExecute(null) && e.RemovedItems.Count > 0)
            {
                vm.PresetSelectionChangedExecute(e.RemovedItems[0] as ComboItem);
            }
        }

        private void Param_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection events raised before the control has loaded.
            if (!IsLoaded)
            {
                return;
            }
            ComboBox comboBox = sender as ComboBox;
            AdvancedDeviceParameterViewModel vm = DataContext as AdvancedDeviceParameterViewModel;

            if (comboBox == null || vm == null)
            {
                return;
            }

            ProductParameters selectedParameter = comboBox.DataContext as ProductParameters;
            if (selectedParameter == null)
            {
                return;
            }

            // Requires both an old and a new item, so a first selection or a cleared selection
            // applies nothing.
            if (e.AddedItems.Count == 0 || e.RemovedItems.Count == 0)
            {
                return;
            }

            if (vm.ParamSelectionChangedCanExecute(selectedParameter))
            {
                vm.ParamSelectionChanged.Execute(selectedParameter);
            }
        }
    }
}
