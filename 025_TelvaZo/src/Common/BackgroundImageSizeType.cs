/*
 * Lists the ways a background image can be sized: stretched, covering or contained.
 */
namespace TelvaZo.Common
{
    public enum BackgroundImageSizeType : int
    {
        Strech = 0,
        Cover = 1,
        Contain = 2
    }
}
