/*
 * Builds a ToolTip for a design item. For a ChannelViewModel the content is a vertical panel
 * holding a line with the localised name label and the channel name, and a line with the channel
 * type and preset. For any other source the tooltip is returned with no content.
 */
using System.Windows.Controls;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls
{
    class ToolTipService
    {
        public ToolTip GetToolTip(object source)
        {
            ToolTip myToolTip = new ToolTip();
            if (source is ChannelViewModel)
            {
                var channel = source as ChannelViewModel;
                StackPanel stackPanel = new StackPanel { Orientation = Orientation.Vertical };
                string name = Resources_Design.labName + ": " + channel.Name;
                TextBlock namBlock = new TextBlock {Text = name };
                stackPanel.Children.Add(namBlock);
                string channelType = channel.ChannelType + ": "+channel.Preset;
                TextBlock typeBlock = new TextBlock { Text = channelType };
                stackPanel.Children.Add(typeBlock);
                myToolTip.Content = stackPanel;
            }
            else
            {
                myToolTip.Content = null;
            }

            return myToolTip;
        }
    }
}
