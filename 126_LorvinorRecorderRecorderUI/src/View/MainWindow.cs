/*
 * The main window: one tab per panel of MainWindowViewModel.Pages, the selected tab following
 * SelectedPage. Each tab shows its panel through the panel's template (View/Panels.xaml, in the
 * application's resources).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Lorvinor.Recorder.RecorderUI.ViewModel;

namespace Lorvinor.Recorder.RecorderUI.View;

public class MainWindow : Window
{
    public MainWindow(MainWindowViewModel viewModel)
    {
        DataContext = viewModel;
        Title = viewModel.Title;
        Width = 1200;
        Height = 800;
        var tabs = new TabControl { DisplayMemberPath = nameof(PageViewModel.Title) };
        tabs.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(MainWindowViewModel.Pages)));
        tabs.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(MainWindowViewModel.SelectedPage)) { Mode = BindingMode.TwoWay });
        Content = tabs;
    }
}
