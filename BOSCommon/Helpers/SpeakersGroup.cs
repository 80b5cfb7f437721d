namespace BOSCommon.Helpers
{
    /// <summary>The players (paths of their nodes) that play together with a multi-room player.</summary>
    [Serializable]
    public class SpeakersGroup
    {
        public List<string> Speakers { get; set; } = new List<string>();

        public override string ToString() => string.Join(", ", Speakers);
    }
}
