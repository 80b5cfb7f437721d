/*
 * A user control whose Render dependency property carries a MultitouchChannelRender; the
 * code-behind only registers that property and loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview
{
    public partial class MultitouchChannelControl : UserControl
    {
        /// <summary>
        /// Registered without metadata, so Render defaults to null and no callback runs when it
        /// changes.
        /// </summary>
        public static readonly DependencyProperty RenderProperty = DependencyProperty.Register("Render", typeof(MultitouchChannelRender), typeof(MultitouchChannelControl));

        public MultitouchChannelRender Render
        {
            get
            {
                return (MultitouchChannelRender)GetValue(RenderProperty);
            }
            set
            {
                SetValue(RenderProperty, value);
            }
        }

        public MultitouchChannelControl()
        {
            this.InitializeComponent();
        }
    }
}
