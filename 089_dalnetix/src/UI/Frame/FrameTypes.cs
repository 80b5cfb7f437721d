namespace dalnetix.UI.Frame
{
    /// <summary>
    /// Number of values a frame shows.
    /// </summary>
    public enum DISPLAY_TYPE
    {
        dtSingle = 1,
        dtDouble = 2,
        dtTriple = 3
    }

    /// <summary>
    /// What a frame's configuration popup did: nothing, preview a change, confirm it, reset to the
    /// design data, or clear the stored user configuration.
    /// </summary>
    public enum ConfigurationAction
    {
        None = 0,
        Preview = 1,
        Confirm = 2,
        Reset = 3,
        Clear = 4
    }

    /// <summary>
    /// A frame that the user can configure; the tiler switches its configuration mode.
    /// </summary>
    public interface IConfigurable
    {
        void SetConfigurationMode(bool enable);
    }

    /// <summary>
    /// Colours of a gauge's stages: signal colours rising with the value, or the inverse.
    /// </summary>
    public enum ColorSet
    {
        Signal = 0,
        InverseSignal = 1
    }
}
