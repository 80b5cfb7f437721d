/*
 * Keeps the user's place in a parameters panel while edits are applied. ScrollChanged records the
 * vertical offset as it changes. On a text box save, that offset is snapshotted and the view
 * model's command runs under a wait cursor. Once the dispatcher is idle, focus and the snapshotted
 * scroll position are restored. A value or preset chosen in a combo box is applied at once, and
 * combo box selection changes reapply the same snapshot.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using System;

namespace JaldeMex.Omega.UI.Panels.ActuatorParameters
{
	public partial class ActuatorAdvancedParameters : UserControl
	{
		private readonly ActuatorAdvancedParametersViewModel _viewModel;
		private double _scrollVerticalOffset;
		/// <summary>
		/// Set only on save, so combo changes before any save scroll back to 0.
		/// </summary>
		private double _scrollVerticalOffsetToRestore;

		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		ITreeHelper treeHelper;

		public ActuatorAdvancedParameters(ActuatorViewModel selectedActuator, bool isBasic)
		{
			InitializeComponent();
			treeHelper = DIHelper.GetRequiredService<ITreeHelper>() as ITreeHelper;

			_viewModel = new ActuatorAdvancedParametersViewModel(selectedActuator, isBasic);
			DataContext = _viewModel;

			_scrollVerticalOffset = 0;
			_scrollVerticalOffsetToRestore = 0;

			ParametersFocusHelper.Init();
		}

		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			(sender as ComboBox).IsDropDownOpen = false;
			// A value or preset chosen in place of another is applied; a combo that is built or
			// torn down (nothing removed or nothing chosen) changes nothing.
			if (e.RemovedItems.Count > 0 && e.AddedItems.Count > 0)
			{
				if ((sender as ComboBox).DataContext is ProductParameters parameters)
					_viewModel.ParamSelectionChanged.Execute(parameters);
				else if (_viewModel.PresetSelectionChanged.CanExecute(null))
					_viewModel.PresetSelectionChanged.Execute(null);
			}
			RestoreScroll();
		}

		private void Grid_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
		{
			// Handled here so the request travels no further up the tree.
			e.Handled = true;
		}

		private void ParameterTextBox_SaveValue(object sender, RoutedEventArgs e)
		{
			if (!(e is SaveValueEventArgs eArgs))
				return;

			Dispatcher.BeginInvoke(new System.Action(() =>
			{
				try
				{
					using (new WaitCursor())
					{
						// Position is stored to be restored after the handlers,
						// so the scroll comes back after a selection change
						_scrollVerticalOffsetToRestore = _scrollVerticalOffset;
						_viewModel.ParamSelectionChanged.Execute(eArgs.Parameters);
					}
				}
				catch (Exception ex)
				{
					_logger.Fatal(ex);
				}
			}));
			// ApplicationIdle runs after the Normal-priority save above and the layout it causes,
			// so focus and scroll are restored last.
			Dispatcher.InvokeAsync(new System.Action(() =>
			{
				ParametersFocusHelper.RestoreFocus();
				RestoreScroll();
			}), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
		}

		private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (e.Source is ScrollViewer)
			{
				_scrollVerticalOffset = e.VerticalOffset;
			}
		}

		private void RestoreScroll()
		{
			// The viewer sits inside the tab's content template, so it is looked up by name in the
			// visual tree on every call.
			if (treeHelper.FindVisualChildByPropertyName(this, "ScrollViewerParameters") is ScrollViewer _scrollViewer)
			{
				_scrollViewer.ScrollToVerticalOffset(_scrollVerticalOffsetToRestore);
			}
		}
	}
}
