/*
 * Enumerations for the history button mode and the positioning type.
 */
namespace TelvaZo.Nodes
{
    public enum HistoryButtonsModeEnum : int
    {
        Enabled = 0,
        AutoBack = 1,
        Disabled = 2
    }

    public enum PositioningTypes
    {
        Automatic,
        Free
    }
}
