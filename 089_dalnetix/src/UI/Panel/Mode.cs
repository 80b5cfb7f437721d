namespace dalnetix.UI.Panel
{
    /// <summary>
    /// Display mode of a tile's content: its normal place, a quadrant, half or full screen, or
    /// shown as the child of another view. CQuadEnvironment.Zoom asks the client to change it.
    /// </summary>
    public enum Mode
    {
        None = 0,
        Normal = 1,
        Quad = 2,
        Half = 3,
        Full = 4,
        Child = 5
    }
}
