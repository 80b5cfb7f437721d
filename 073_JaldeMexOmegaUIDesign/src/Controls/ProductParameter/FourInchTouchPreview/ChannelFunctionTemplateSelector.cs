/*
 * Picks the view for a channel function in a WPF items control. Dimming and RGBW dimming get
 * DimmingTemplate, and every other item gets OtherTemplate, including values that are not a
 * ChannelFunction at all. Both templates are set as properties, usually from XAML, before WPF asks
 * for a selection.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Windows;
    using System.Windows.Controls;

    public class ChannelFunctionTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the template used for the dimming channel view.
        /// </summary>
        public DataTemplate DimmingTemplate { get; set; }

        /// <summary>
        /// Gets or sets the template used for all the other channels view.
        /// </summary>
        public DataTemplate OtherTemplate { get; set; }

        /// <summary>
        /// Performs the selection of the right template.
        /// </summary>
        /// <param name="sender">The parameter.</param>
        /// <param name="container">The conainer parameter.</param>
        /// <returns>the result of the selection.</returns>
        public override DataTemplate SelectTemplate(object sender, DependencyObject container)
        {
            // The item itself is expected to be the ChannelFunction value. RgbDimming is not
            // tested here, so it falls through to OtherTemplate like any other function.
            if (sender is ChannelFunction && (ChannelFunction)sender == ChannelFunction.Dimming ||
                sender is ChannelFunction && (ChannelFunction)sender == ChannelFunction.RgbwDimming)
            {
                return DimmingTemplate;
            }

            return OtherTemplate;
        }
    }
}
