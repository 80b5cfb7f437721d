namespace BOSCommon.Client.Actions
{
    /// <summary>Plays a sound file of the media folder on the clients.</summary>
    [Serializable]
    public class PlaySound
    {
        public string Sound { get; set; }
        public override string ToString() => Sound;
    }

    /// <summary>Speaks a text on the clients.</summary>
    [Serializable]
    public class SpeakText
    {
        public string Text { get; set; }
        public override string ToString() => "Speak: " + Text;
    }

    /// <summary>Shows a visualisation panel (by its path) on the clients.</summary>
    [Serializable]
    public class ShowPanel
    {
        public string PanelPath { get; set; }
        public override string ToString() => "Show panel: " + PanelPath;
    }
}
