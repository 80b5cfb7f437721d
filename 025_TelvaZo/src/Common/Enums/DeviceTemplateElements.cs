/*
 * Enumerations for bar direction, gradient color count, and a frame's menu position and style.
 * They are spread over two namespaces.
 */
namespace TelvaZo.Common.Enums
{
    public enum BarType
    {
        Falling,
        Rising
    }

    public enum GradientType
    {
        None = 0,
        TwoColor = 1,
        ThreeColor = 2
    }
}

namespace TelvaZo.Controls
{
    public enum FrameMenuControl
    {
        None=0,
        First=1,
        Last=2
    }

    public enum FrameStyle
    {
        Automatic=0,
        Main=1,
        Internal=2,
        Menu=3,
        Manual=4
    }
}
