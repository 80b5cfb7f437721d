/*
 * Immutable record of the kind the ZoomActions callbacks take, carrying a current and a target
 * mode, a size and a caption, all set once in the constructor.
 */
using System.Windows;

namespace dalnetix.UI.Panel
{
    public sealed class ZoomArgs
    {
        public Mode Mode { get; private set; }
        public Mode TargetMode { get; private set; }
        public Size Size { get; private set; }
        public string Caption { get; private set; }
        public ZoomArgs(Mode mode, Mode targetMode, Size size, string caption)
        {
            Mode = mode;
            TargetMode = targetMode;
            Size = size;
            Caption = caption;
        }
    }
}
