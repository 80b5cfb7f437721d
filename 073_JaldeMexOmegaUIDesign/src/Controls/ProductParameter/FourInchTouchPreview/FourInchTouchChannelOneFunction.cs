/*
 * View model for a channel tile that shows a single function. Besides the name and size from the
 * base class, it picks one centre picture by comparing the channel function's PresetId with the
 * preset constants in FourInchTouch.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Windows.Media;
    using OmegaProduct;
    using Common.Toolkit;


    public class FourInchTouchChannelOneFunction : FourInchTouchChannel
    {
        /// <summary>
        /// Gets the center function image source.
        /// </summary>
        public ImageSource CenterImageSource { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FourInchTouchChannelOneFunction"/> class.
        /// </summary>
        /// <param name="channel">The channel view model</param>
        /// <param name="columnCount">The number of columns</param>
        /// <param name="rowCount">The number of rows</param>
        public FourInchTouchChannelOneFunction(ChannelViewModel channel, int columnCount, int rowCount)
            : base(channel, columnCount, rowCount)
        {
            // Matching uses exact, case-sensitive string equality. A preset not listed here, or a
            // null PresetId, leaves CenterImageSource null, and the template then shows no centre
            // image.
            switch (channel.Function.PresetId)
            {
                case FourInchTouch.PresetDimming:
                    // Each picture is converted once, here. CenterImageSource has only a getter,
                    // so it cannot change after construction.
                    CenterImageSource = Resources_Graphics.channel_dimming.ToBitmapImage();
                    break;
                case FourInchTouch.PresetRGBDimming:
                    CenterImageSource = Resources_Graphics.channel_RGB.ToBitmapImage();
                    break;
                case FourInchTouch.PresetRGBWDimming:
                    CenterImageSource = Resources_Graphics.channel_RGBW.ToBitmapImage();
                    break;
                case FourInchTouch.PresetBlind:
                    CenterImageSource = Resources_Graphics.channel_blind.ToBitmapImage();
                    break;
                case FourInchTouch.PresetRoomTemperatureControl:
                    CenterImageSource = Resources_Graphics.channel_room_temperature_control.ToBitmapImage();
                    break;
                case FourInchTouch.PresetColorTemperatureDimming:
                    CenterImageSource = Resources_Graphics.channel_color_temperature_dimming.ToBitmapImage();
                    break;
                case FourInchTouch.PresetAirConditionerControlPanel:
                    CenterImageSource = Resources_Graphics.channel_air_conditioner_control_panel.ToBitmapImage();
                    break;
            }
        }
    }
}
