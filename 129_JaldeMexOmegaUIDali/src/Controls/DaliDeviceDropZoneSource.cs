/*
 * A list of lamps that is both a drop zone and a drag source: a lamp dragged out of it carries its
 * view model under the "DaliDevice" format, which the channel and group views read on drop. Each
 * lamp shows its name and its context menu (on, off, blink).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    public class DaliDeviceDropZoneSource : ListBox
    {
        public const string DataFormat = "DaliDevice";

        public DaliDeviceDropZoneSource()
        {
            AllowDrop = true;
            MinHeight = 40;
            var item = new FrameworkElementFactory(typeof(StackPanel));
            item.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            item.SetBinding(ToolTipProperty, new Binding(nameof(DaliDeviceViewModel.TypeToolTip)));
            item.SetBinding(ContextMenuProperty, new Binding(nameof(DaliDeviceViewModel.Menu)));
            var icon = new FrameworkElementFactory(typeof(Image));
            icon.SetValue(WidthProperty, 24d);
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(DaliDeviceViewModel.ImageSource)));
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(DaliDeviceViewModel.Name)));
            item.AppendChild(icon);
            item.AppendChild(text);
            ItemTemplate = new DataTemplate { VisualTree = item };
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (e.LeftButton == MouseButtonState.Pressed
                && (e.OriginalSource as FrameworkElement)?.DataContext is DaliDeviceViewModel device)
            {
                DragDrop.DoDragDrop(this, new DataObject(DataFormat, device), DragDropEffects.Move);
            }
        }
    }
}
