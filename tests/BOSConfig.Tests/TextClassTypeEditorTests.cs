using System.ComponentModel;
using System.Windows.Forms;
using BOSConfig.Editors.Theme.TypeEditors;
using BOSConfig.Helpers;
using TelvaZo.Helpers;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>The list editors of a theme control's mode and value texts, as the settings grid opens them.</summary>
    public class TextClassTypeEditorTests
    {
        private sealed class GridContext : ITypeDescriptorContext
        {
            public IContainer Container => null;
            public object Instance => null;
            public PropertyDescriptor PropertyDescriptor => null;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) => null;
        }

        /// <summary>Opens the editor on two items; the user adds one and presses Cancel.</summary>
        private static object AddThenCancel<T>(System.Drawing.Design.UITypeEditor editor, List<T> items) where T : class
        {
            var user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                foreach (var dialog in Application.OpenForms.OfType<ListEditorForm<T>>().ToList())
                {
                    Descendants(dialog).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Add").PerformClick();
                    Descendants(dialog).OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
                }
            };
            user.Start();
            var result = editor.EditValue(new GridContext(), null, items);
            user.Stop();
            return result;
        }

        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        [Fact]
        public void CancellingTheListDialogLeavesThePropertysList()
        {
            var values = new List<ValueTextClass> { new(), new() };
            Assert.Same(values, AddThenCancel(new ValueTextClassTypeEditor(), values));
            var modes = new List<ModeTextClass> { new(), new() };
            Assert.Same(modes, AddThenCancel(new ModeTextClassTypeEditor(), modes));
        }
    }
}
