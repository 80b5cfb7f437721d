/*
 * The part's views (Panels.xaml): the panels' templates, found by their view model's type, and the
 * dialogs the convert panel opens for a filter condition and for a column.
 */
using System.Windows;
using System.Windows.Controls;
using Lorvinor.Recorder.RecorderUI.Service;
using Lorvinor.Recorder.RecorderUI.UI;
using Lorvinor.Recorder.RecorderUI.ViewModel;

namespace Lorvinor.Recorder.RecorderUI.View;

public partial class Panels : ResourceDictionary
{
    public Panels()
    {
        InitializeComponent();
    }

    /// <summary>Adds the condition built in the filter dialog to the filter box (its Tag).</summary>
    private void AddFilter_Click(object sender, RoutedEventArgs e)
    {
        var button = (Button)sender;
        var dialog = new AddFilterDialogViewModel();
        if (new DialogService(button).ShowDialog(dialog, typeof(ViewModelDialog)) == true && !string.IsNullOrEmpty(dialog.Filter))
            ((FilterControl)button.Tag).AddFilter(dialog.Filter);
    }

    private void AddColumn_Click(object sender, RoutedEventArgs e)
    {
        var button = (Button)sender;
        var dialog = new AddColumnDialogViewModel();
        if (new DialogService(button).ShowDialog(dialog, typeof(ViewModelDialog)) == true && dialog.NewColumn != null)
            ((ConvertPanelViewModel)button.DataContext).Columns.Add(dialog.NewColumn);
    }

    private void Property_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        var property = e.NewValue as LoggerEventPropertyViewModel;
        switch (((FrameworkElement)sender).DataContext)
        {
            case AddFilterDialogViewModel filter: filter.SelectedProperty = property; break;
            case AddColumnDialogViewModel column: column.SelectedProperty = property; break;
        }
    }

    private void EnumValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var list = (ListBox)sender;
        ((AddFilterDialogViewModel)list.DataContext).SelectedEnumValues = list.SelectedItems.Cast<string>().ToArray();
    }
}
