namespace UICommon.Controls
{
    /// <summary>How a CMButton lays out icon and text: Auto picks horizontal when the button is wide.</summary>
    public enum CMButtonOrientation
    {
        Auto,
        Horizontal,
        Vertical,
    }
}
