/*
 * Chooses the tile template from the run-time type of the channel view model. Single-function
 * tiles get OneFunctionIconTemplate, and four- or six-function tiles get
 * FourOrSixFunctionsTemplate.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Windows;
    using System.Windows.Controls;

    public class FourInchTouchFunctionTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the channel template for four or six functions channel
        /// </summary>
        public DataTemplate FourOrSixFunctionsTemplate { get; set; }

        /// <summary>
        /// Gets or sets the channel template for one function channel
        /// </summary>
        public DataTemplate OneFunctionIconTemplate { get; set; }

        /// <summary>
        /// Selects a channel template
        /// </summary>
        /// <param name="sender">The channel view model</param>
        /// <param name="container">The container</param>
        /// <returns>the template</returns>
        public override DataTemplate SelectTemplate(object sender, DependencyObject container)
        {
            // The two types are separate subclasses of FourInchTouchChannel, so the order of these
            // tests does not change the result.
            if (sender is FourInchTouchChannelOneFunction)
            {
                return OneFunctionIconTemplate;
            }

            if (sender is FourInchTouchChannelFourOrSixFunctions)
            {
                return FourOrSixFunctionsTemplate;
            }

            // Any other item, including a plain FourInchTouchChannel or null, gets no template,
            // and WPF then uses its default presentation.
            return null;
        }
    }
}
