/*
 * Names channel functions by explicit integer codes with gaps between them, so casting an
 * arbitrary int, such as 2, yields an unnamed value.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    public enum ChannelFunction
    {
        OnOff = 1,
        Dimming = 3,
        RgbDimming = 4,
        RgbwDimming = 5,
        Shutter =  8,
        Switching = 12,
        MultipleOperation = 20
    }
}
