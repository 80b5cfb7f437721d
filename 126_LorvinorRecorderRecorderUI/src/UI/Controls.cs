/*
 * The small controls of the analysis panel (toolbar toggle, filter box, search box), the password
 * dialog of database exports, the dialog that shows a view model through the part's templates, the
 * record panel's property grid, the target of the column chooser and visual-tree helpers.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using Lorvinor.Recorder.RecorderUI.ViewModel;

namespace Lorvinor.Recorder.RecorderUI.UI
{
    public enum ColumnsControlTarget
    {
        Text,
        Database,
    }

    public class ToolbarToggleButton : ToggleButton
    {
    }

    /// <summary>A filter text box bound to the panel's FilterText; Enter applies the filter.</summary>
    public class FilterControl : UserControl
    {
        private readonly TextBox _text = new() { AcceptsReturn = true, MinHeight = 24 };

        public FilterControl()
        {
            _text.SetBinding(TextBox.TextProperty, new Binding(nameof(AnalyzePanelViewModel.FilterText)) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            _text.KeyDown += (_, e) =>
            {
                if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.None && DataContext is AnalyzePanelViewModel vm)
                {
                    vm.ApplyFilterCommand.Execute(null);
                    e.Handled = true;
                }
            };
            Content = _text;
        }

        /// <summary>Adds a term to the filter: it must hold as well as what the filter holds already.</summary>
        public void AddFilter(string filter)
        {
            string current = _text.Text?.Trim();
            _text.Text = string.IsNullOrEmpty(current) ? filter : "(" + current + ") && " + filter;
            _text.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }
    }

    public class SearchControl : UserControl
    {
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            nameof(SearchText), typeof(string), typeof(SearchControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public SearchControl()
        {
            var box = new TextBox { MinHeight = 24 };
            box.SetBinding(TextBox.TextProperty, new Binding(nameof(SearchText)) { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            Content = box;
        }

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }
    }

    /// <summary>Asks for a database password (PasswordDialogViewModel.Password).</summary>
    public class PasswordDialog : Window
    {
        public PasswordDialog()
        {
            Title = Properties.Resources.MainWindow_Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            var box = new PasswordBox { MinWidth = 240, Margin = new Thickness(8) };
            var ok = new Button { Content = "OK", IsDefault = true, Margin = new Thickness(8), MinWidth = 80 };
            ok.Click += (_, _) =>
            {
                if (DataContext is PasswordDialogViewModel vm)
                    vm.Password = box.SecurePassword;
                DialogResult = true;
            };
            var panel = new StackPanel();
            panel.Children.Add(box);
            panel.Children.Add(ok);
            Content = panel;
        }
    }

    /// <summary>Shows its DataContext through the part's templates (View/Panels.xaml), with OK and Cancel.</summary>
    public class ViewModelDialog : Window
    {
        public ViewModelDialog()
        {
            Title = Properties.Resources.MainWindow_Title;
            Width = 480;
            Height = 420;
            var ok = new Button { Content = "OK", IsDefault = true, Margin = new Thickness(8), MinWidth = 80 };
            ok.Click += (_, _) => DialogResult = true;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(new Button { Content = "Cancel", IsCancel = true, Margin = new Thickness(8), MinWidth = 80 });
            DockPanel.SetDock(buttons, Dock.Bottom);
            var content = new ContentPresenter { Margin = new Thickness(8) };
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(content);
            Content = panel;
        }
    }

    /// <summary>
    /// The property grid of the record panel's sources and sinks: Windows Forms' grid, which reads the
    /// view models' display name, description, category, browsable and type converter attributes.
    /// </summary>
    public class PropertyGridHost : WindowsFormsHost
    {
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register(
            nameof(SelectedObject), typeof(object), typeof(PropertyGridHost),
            new PropertyMetadata(null, (d, e) => ((System.Windows.Forms.PropertyGrid)((PropertyGridHost)d).Child).SelectedObject = e.NewValue));

        public PropertyGridHost()
        {
            Child = new System.Windows.Forms.PropertyGrid();
        }

        public object SelectedObject
        {
            get => GetValue(SelectedObjectProperty);
            set => SetValue(SelectedObjectProperty, value);
        }
    }

    public static class VisualTreeExtensions
    {
        public static T GetVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            for (var parent = VisualTreeHelper.GetParent(child); parent != null; parent = VisualTreeHelper.GetParent(parent))
                if (parent is T match)
                    return match;
            return null;
        }

        public static UIElement GetFirstFocusableChild(this DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is UIElement { Focusable: true, IsVisible: true } element)
                    return element;
                var found = child.GetFirstFocusableChild();
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
