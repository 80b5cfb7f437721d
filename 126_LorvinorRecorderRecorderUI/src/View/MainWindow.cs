/*
 * The main window: one tab per panel of MainWindowViewModel.Pages, the selected tab following
 * SelectedPage. The analysis panel has its view (AnalyzePanel); the other panels' views are not in
 * the code base, so their tabs show the panel's view model as text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Lorvinor.Recorder.RecorderUI.UI;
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
        var tabs = new TabControl { DisplayMemberPath = nameof(PageViewModel.Title), ContentTemplateSelector = new PanelTemplateSelector() };
        tabs.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(MainWindowViewModel.Pages)));
        tabs.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(MainWindowViewModel.SelectedPage)) { Mode = BindingMode.TwoWay });
        Content = tabs;
    }

    private sealed class PanelTemplateSelector : DataTemplateSelector
    {
        private static readonly DataTemplate AnalyzeTemplate = new() { VisualTree = new FrameworkElementFactory(typeof(AnalyzePanel)) };

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
            => item is AnalyzePanelViewModel ? AnalyzeTemplate : base.SelectTemplate(item, container);
    }
}
