/*
 * Places a product's name label above the control and gives it exactly the width of its text. The
 * name is measured on a private, unattached TextBlock that copies the real label's font settings,
 * and the measured size is then turned into margins on the real label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;

namespace JaldeMex.Omega.UI.Design.Controls
{
    internal class ProductNameAdapter
    {
        private readonly TextBlock templateNameDisplay;
        private readonly TextBlock nameDisplay;
        public ProductNameAdapter(TextBlock nameDisplay)
        {
            this.nameDisplay = nameDisplay;
            templateNameDisplay = new TextBlock
            {
                FontSize = nameDisplay.FontSize,
                FontWeight = nameDisplay.FontWeight,
                FontFamily = nameDisplay.FontFamily,
                FontStyle = nameDisplay.FontStyle,
                Padding = nameDisplay.Padding,
                Style = nameDisplay.Style
            };
            // Capitals is copied as well, because it changes the glyphs and therefore the measured
            // width.
            Typography.SetCapitals(templateNameDisplay, Typography.GetCapitals(nameDisplay));
        }
        public void UpdateNameDisplay(OmegaProduct.ProductViewModel vm,double controlWidth)
        {

            // When IsNameVisible is false nothing changes, so the label keeps its previous margin.
            if (vm.IsNameVisible)
            {
                templateNameDisplay.Text = vm.DisplayedName;
                // Infinite space yields the text's natural size, and Arrange then sets the
                // ActualWidth and ActualHeight read below.
                templateNameDisplay.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                templateNameDisplay.Arrange(new Rect(templateNameDisplay.DesiredSize));
                // A top margin of minus the text height lifts the label above the control. A right
                // margin of controlWidth minus the text width leaves the stretched label exactly
                // the text's width: with a control 80 wide, text 120 wide gives -40 and a 120-wide
                // label, and text 50 wide gives 30 and a 50-wide label.
                nameDisplay.Margin = new Thickness(0, -templateNameDisplay.ActualHeight, -templateNameDisplay.ActualWidth + controlWidth, 0);
            }
        }
    }
}
