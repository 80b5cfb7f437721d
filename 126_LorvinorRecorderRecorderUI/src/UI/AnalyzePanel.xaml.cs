/*
 * Builds the event list's right-click "filter by cell value" submenu and handles the panel's
 * search and bookmark commands. When the submenu opens, the clicked cell and any other selected
 * cells in the same column are read as text. GetCellFilters turns those values into pairs of menu
 * header and filter expression, with null entries marking separators. Clicking an entry passes the
 * expression to the Filter control and then runs the view model's ApplyFilterCommand. Search and
 * SearchBookmark walk the grid's items from the current selection, and CanSearch reads the same
 * search text and selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.RecorderUI.Properties;
using Lorvinor.Recorder.RecorderUI.ViewModel;

namespace Lorvinor.Recorder.RecorderUI.UI;

public partial class AnalyzePanel : UserControl
{
	public AnalyzePanel()
	{
		InitializeComponent();

		// CanSearch depends on the search text and the selected index, so the command's enabled
		// state is re-checked whenever either of them changes.
		DependencyPropertyDescriptor.FromProperty(SearchControl.SearchTextProperty, typeof(SearchControl)).AddValueChanged(
			SearchControl,
			(_, _) => SearchCommand.NotifyCanExecuteChanged());

		DependencyPropertyDescriptor.FromProperty(Selector.SelectedIndexProperty, typeof(Selector)).AddValueChanged(
			EventList,
			(_, _) => SearchCommand.NotifyCanExecuteChanged());
	}

	private void FilterByCellValueMenuItem_OnOpened(object sender, RoutedEventArgs e)
	{
		MenuItem filterMenuItem = (MenuItem)sender;
		// The submenu is rebuilt on every open so that it reflects the cell that was just
		// right-clicked.
		filterMenuItem.Items.Clear();

		ContextMenu contextMenu = (ContextMenu)filterMenuItem.Parent;
		DataGridCell cell = (DataGridCell)contextMenu.PlacementTarget;

		string cellValue = GetCellValue(cell.Content);

		// Collects the text of every selected cell in the clicked cell's column, leaving out cells
		// with no readable text, so that set filters can be offered.
		List<string> selectedEvents = cell.GetVisualParent<DataGrid>()
			.SelectedCells
			.Where(b => b.Column == cell.Column)
			.Select(b => GetCellValue(cell.Column.GetCellContent(b.Item)))
			.Where(t => t != null)
			.ToList();

		if (string.IsNullOrEmpty(cellValue))
		{
			// If the clicked cell has no text, the first selected value in the same column is used
			// instead.
			cellValue = selectedEvents.FirstOrDefault();
		}

		if (!string.IsNullOrEmpty(cellValue))
		{
			string binding = null;

			if (cell.Column is DataGridBoundColumn boundColumn)
			{
				// For bound columns the binding path chooses the filter property, and a template
				// column is treated as the tag column.
				binding = ((Binding)boundColumn.Binding).Path.Path;
			}
			else if (cell.Column is DataGridTemplateColumn)
			{
				binding = "TagList";
			}

			LoggerEvent loggerEvent = ((FrameworkElement)cell).DataContext is LoggerEventViewModel loggerEventViewModel
				? loggerEventViewModel.Event
				: null;

			// A null entry only marks that a separator is wanted, and the separator is added just
			// before the next real item, so it never ends the menu.
			bool separator = false;
			foreach (var kv in GetCellFilters(binding, cellValue, selectedEvents, loggerEvent))
			{
				if (kv is null)
				{
					separator = true;
				}
				else
				{
					if (separator)
					{
						filterMenuItem.Items.Add(new Separator());
						separator = false;
					}

					var mi = new MenuItem()
					{
						Header = kv.Item1,
						Tag = kv.Item2
					};

					mi.Click += AddFilterCellValue_OnClick;
					filterMenuItem.Items.Add(mi);
				}
			}
		}

		if (filterMenuItem.Items.Count == 0)
		{
			var mi = new MenuItem
			{
				Header = Properties.Resources.AnalyzePanel_Command_FilterByCellValueNotAvailable,
				IsEnabled = false
			};

			filterMenuItem.Items.Add(mi);
		}
	}

	private string GetCellValue(object cellContent)
	{
		if (cellContent is TextBlock textBlock)
		{
			return textBlock.Text;
		}

		if (cellContent is ContentPresenter { Content: LoggerEventViewModel loggerEventViewModel })
		{
			return loggerEventViewModel.Tags;
		}

		return null;
	}

	private IEnumerable<Tuple<string, string>> GetCellFilters(string binding, string cellValue, IEnumerable<string> selectedEvents, LoggerEvent loggerEvent)
	{
		// Values pass through unquoted by default; the text-valued properties switch this to
		// Quote.
		Func<string, string> quote = b => b;
		string property;
		switch (binding)
		{
			case nameof(LoggerEventViewModel.Timestamp):
			case nameof(LoggerEventViewModel.LocalTimestamp):
				property = binding;
				quote = Quote;

				// Timestamps get only range filters and stop here, with no equality or set
				// entries.
				yield return Tuple.Create("<= " + quote(cellValue), property + "<=" + quote(cellValue));
				yield return Tuple.Create(">= " + quote(cellValue), property + ">=" + quote(cellValue));
				yield break;
			case nameof(LoggerEventViewModel.Interface):
				property = "Interface";
				quote = Quote;
				break;
			case nameof(LoggerEventViewModel.SourceAddress):
				property = "Frame.SourceAddress";
				break;
			case nameof(LoggerEventViewModel.SourceName):
				property = "Frame.SourceName";
				quote = Quote;
				break;
			case nameof(LoggerEventViewModel.DestinationAddress):
				property = "Frame.DestinationAddress";
				break;
			case nameof(LoggerEventViewModel.DestinationName):
				property = "Frame.DestinationName";
				quote = Quote;
				break;
			case nameof(LoggerEventViewModel.HopCount):
				property = "Frame.HopCount";
				break;
			case nameof(LoggerEventViewModel.Service):
				property = "Frame.Apci";
				break;
			case nameof(LoggerEventViewModel.FormattedValue):
				// The property depends on the event type: frame events filter on
				// Frame.FormattedValue, meta events on Meta.Type without quotes, and any other
				// event on FormattedData.
				if (loggerEvent is FrameEvent)
				{
					property = "Frame.FormattedValue";
					quote = Quote;
					break;
				}
				else if (loggerEvent is MetaEvent)
				{
					property = "Meta.Type";
					break;
				}

				property = "FormattedData";
				quote = Quote;
				break;
			case nameof(LoggerEventViewModel.TagList):
				// Tags are space separated in the cell, so each tag gets its own "contains"
				// filter, e.g. "a b" gives TagList?a and TagList?b.
				foreach (string tag in cellValue.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					yield return Tuple.Create("? " + quote(tag), "TagList?" + quote(tag));
				}

				yield break;
			default:
				yield break;
		}

		// Distinct values are sorted and quoted so that the set filter text is stable, e.g.
		// selected 1.1.1, 1.1.2 and 1.1.1 give Frame.SourceAddress:[1.1.1,1.1.2].
		var distinctSelectedEvents = selectedEvents.Distinct()
			.OrderBy(b => b)
			.Select(quote)
			.ToArray();

		yield return Tuple.Create("= " + quote(cellValue), property + "=" + quote(cellValue));
		yield return Tuple.Create("!= " + quote(cellValue), property + "!=" + quote(cellValue));

		// Set filters only appear when at least two different values are selected.
		if (distinctSelectedEvents.Length > 1)
		{
			yield return null;

			string set = string.Join(",", distinctSelectedEvents);
			yield return Tuple.Create(Properties.Resources.QuickFilter_In + " [" + set + "]", property + ":[" + set + "]");
			yield return Tuple.Create(Properties.Resources.QuickFilter_NotIn + " [" + set + "]", property + "!:[" + set + "]");
		}

		if (binding == nameof(LoggerEventViewModel.SourceAddress) || binding == nameof(LoggerEventViewModel.DestinationAddress))
		{
			// The first '/' or '.' in the address picks the separator, and the address is split
			// only on that character.
			char sep = cellValue.FirstOrDefault(b => b == '/' || b == '.');
			if (sep != '\0')
			{
				yield return null;
				string[] components = cellValue.Split(sep);
				// Each bit of i masks one component, skipping 0 (the exact value) and the
				// all-wildcard mask; for 1.2.3 this gives *.2.3, 1.*.3, *.*.3, 1.2.*, *.2.* and
				// 1.*.*.
				for (int i = 1; i < (1 << components.Length) - 1; i++)
				{
					var maskedComponents = (string[])components.Clone();
					for (int j = 0; j < maskedComponents.Length; j++)
					{
						if (((1 << j) & i) != 0)
						{
							maskedComponents[j] = "*";
						}
					}

					string set = string.Join(sep, maskedComponents);
					yield return Tuple.Create(Properties.Resources.QuickFilter_In + " [" + set + "]", property + ":[" + set + "]");
				}
			}
		}
		else if (binding == nameof(LoggerEventViewModel.SourceName) || binding == nameof(LoggerEventViewModel.DestinationName))
		{
			yield return null;
			// The escaped and anchored pattern matches the whole name literally, e.g. A.B becomes
			// ^A\.B$.
			string matchExpression = "^" + Regex.Escape(cellValue) + "$";
			yield return Tuple.Create(Properties.Resources.QuickFilter_Match + " " + quote(matchExpression), property + "~" + quote(matchExpression));
			yield return Tuple.Create(Properties.Resources.QuickFilter_NotMatch + " " + quote(matchExpression), property + "!~" + quote(matchExpression));
		}
		else if (binding == nameof(LoggerEventViewModel.HopCount))
		{
			yield return Tuple.Create("<= " + quote(cellValue), property + "<=" + quote(cellValue));
			yield return Tuple.Create(">= " + quote(cellValue), property + ">=" + quote(cellValue));
		}
	}

	private static string Quote(string str)
	{
		// A value that is already wrapped in double quotes is returned as it is; otherwise inner
		// quotes are escaped and the value is wrapped, e.g. ab"c becomes "ab\"c".
		if (str.Length >= 2 && str.StartsWith("\"") && str.EndsWith("\""))
		{
			return str;
		}
		return '"' + str.Replace("\"", "\\\"") + '"';
	}

	private void AddFilterCellValue_OnClick(object sender, RoutedEventArgs e)
	{
		// The Tag holds the full filter expression that GetCellFilters built.
		var tag = (string)((MenuItem)sender).Tag;

		this.Filter.AddFilter(tag);

		if (this.DataContext is AnalyzePanelViewModel viewModel)
		{
			viewModel.ApplyFilterCommand.Execute(null);
		}
	}

	[RelayCommand(CanExecute = nameof(CanSearch))]
	private void Search(int direction)
	{
		var searchText = this.SearchControl.SearchText;
		if (string.IsNullOrEmpty(searchText))
		{
			return;
		}

		((AnalyzePanelViewModel)this.DataContext).AddMruSearch(searchText);

		// With no selection, the search starts at the last item when going backwards and at the
		// first item otherwise; with a selection it starts one step past it in the given
		// direction.
		int firstIndex = EventList.SelectedIndex < 0
			? direction < 0 ? EventList.ItemContainerGenerator.Items.Count - 1 : 0
			: EventList.SelectedIndex + direction;

		for (int i = firstIndex; i >= 0 && i < EventList.ItemContainerGenerator.Items.Count; i += direction)
		{
			if (EventList.ItemContainerGenerator.Items[i] is not LoggerEventViewModel loggerEventViewModel)
			{
				continue;
			}

			// Only visible columns are searched, and in column order, so the first matching
			// visible cell of a row wins.
			foreach (var dataGridColumn in EventList.Columns.Where(c => c.Visibility == Visibility.Visible))
			{
				bool found = false;

				if (dataGridColumn is DataGridBoundColumn boundColumn)
				{
					string cellContent = GetCellContent(loggerEventViewModel, boundColumn);
					// The match is a case-insensitive substring test on the same formatted text
					// that the column shows.
					found = cellContent is not null && cellContent.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0;
				}
				else if (Equals(dataGridColumn.Header, Properties.Resources.AnalyzePanel_Column_Tags))
				{
					found = loggerEventViewModel.TagList.Any(tag => tag.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0);
				}

				if (found)
				{
					EventList.ScrollIntoView(loggerEventViewModel, dataGridColumn);
					EventList.SelectedIndex = i;
					EventList.CurrentColumn = dataGridColumn;
					return;
				}
			}
		}
	}

	private static string GetBindingPath(DataGridBoundColumn col)
	{
		return (col.Binding as Binding)?.Path?.Path;
	}

	private static string GetCellContent(LoggerEventViewModel loggerEvent, DataGridBoundColumn col)
	{
		// Columns without a plain Binding path yield null and are skipped by the search.
		string bindingPath = GetBindingPath(col);
		if (bindingPath is null)
		{
			return null;
		}

		object value = null;

		// Known properties are read directly, and reflection on the event's runtime type is used
		// only for any other path.
		switch (bindingPath)
		{
			case nameof(LoggerEventViewModel.Timestamp):
				value = loggerEvent.Timestamp;
				break;
			case nameof(LoggerEventViewModel.LocalTimestamp):
				value = loggerEvent.LocalTimestamp;
				break;
			case nameof(LoggerEventViewModel.Interface):
				value = loggerEvent.Interface;
				break;
			case nameof(LoggerEventViewModel.SourceAddress):
				value = loggerEvent.SourceAddress;
				break;
			case nameof(LoggerEventViewModel.SourceName):
				value = loggerEvent.SourceName;
				break;
			case nameof(LoggerEventViewModel.DestinationAddress):
				value = loggerEvent.DestinationAddress;
				break;
			case nameof(LoggerEventViewModel.DestinationName):
				value = loggerEvent.DestinationName;
				break;
			case nameof(LoggerEventViewModel.HopCount):
				value = loggerEvent.HopCount;
				break;
			case nameof(LoggerEventViewModel.Service):
				value = loggerEvent.Service;
				break;
			case nameof(LoggerEventViewModel.DatapointType):
				value = loggerEvent.DatapointType;
				break;
			case nameof(LoggerEventViewModel.FormattedValue):
				value = loggerEvent.FormattedValue;
				break;
			case nameof(LoggerEventViewModel.Data):
				value = loggerEvent.Data;
				break;
			case nameof(LoggerEventViewModel.RawData):
				value = loggerEvent.RawData;
				break;
			case nameof(LoggerEventViewModel.RfInfo):
				value = loggerEvent.RfInfo;
				break;

			default:
				PropertyInfo info = loggerEvent.GetType().GetProperty(bindingPath);
				if (info is not null)
				{
					value = info.GetValue(loggerEvent);
				}
				break;
		}

		if (value is null)
		{
			return null;
		}

		// The column's StringFormat is applied with the current culture so that search text
		// matches the displayed text, e.g. a timestamp format.
		if (col.Binding.StringFormat is not null && value is IFormattable formattable)
		{
			return formattable.ToString(col.Binding.StringFormat, CultureInfo.CurrentCulture);
		}

		return value.ToString();
	}

	private bool CanSearch(int direction)
	{
		if (string.IsNullOrEmpty(this.SearchControl.SearchText))
		{
			return false;
		}

		// With no selection the search can start from either end, so it is always allowed.
		if (EventList.SelectedIndex < 0)
		{
			return true;
		}

		if (direction < 0)
		{
			// At the first item nothing lies further back, and at the last item nothing lies
			// further on, so the command is disabled.
			return EventList.SelectedIndex > 0;
		}

		return EventList.SelectedIndex < EventList.ItemContainerGenerator.Items.Count - 1;
	}

	[RelayCommand]
	private void ToggleBookmark()
	{
		if (EventList.SelectedItem is LoggerEventViewModel loggerEventViewModel)
		{
			loggerEventViewModel.IsBookmarked = !loggerEventViewModel.IsBookmarked;
		}
	}

	[RelayCommand]
	private void ClearAllBookmarks()
	{
		// Clears bookmarks on the view model's Data collection rather than on the grid's items.
		var data = ((AnalyzePanelViewModel)DataContext).Data;
		if (data is not null)
		{
			foreach (var item in data)
			{
				item.IsBookmarked = false;
			}
		}
	}

	[RelayCommand]
	private void SearchBookmark(int direction)
	{
		// The starting index is chosen as in Search, but only the bookmark flag is tested.
		int firstIndex = EventList.SelectedIndex < 0
			? direction < 0 ? EventList.ItemContainerGenerator.Items.Count - 1 : 0
			: EventList.SelectedIndex + direction;

		for (int i = firstIndex; i >= 0 && i < EventList.ItemContainerGenerator.Items.Count; i += direction)
		{
			if (EventList.ItemContainerGenerator.Items[i] is not LoggerEventViewModel loggerEventViewModel)
			{
				continue;
			}

			if (loggerEventViewModel.IsBookmarked)
			{
				EventList.ScrollIntoView(loggerEventViewModel);
				EventList.SelectedIndex = i;
				return;
			}
		}
	}

	private void FilterSearch_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if ((bool)e.NewValue)
		{
			// focuses the first focusable child once it is visible
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
			{
				var firstFocusable = ((DependencyObject)sender).GetFirstFocusableChild();
				firstFocusable?.Focus();
			}));
		}
	}

	private void ColumnVisibilityMenuItem_OnClick(object sender, RoutedEventArgs e)
	{
		var menuItem = (MenuItem)sender;
		// Each click flips the check mark, so repeated clicks alternate between checked and
		// unchecked.
		menuItem.IsChecked = !menuItem.IsChecked;
	}
}
