/*
 * Threshold outcome; zero, the default value, means no reaction.
 */
namespace Extension.NGFC.Model
{
    public enum ThresholdResult
    {
        NoReaction = 0,
        On = 1,
        Off = 2
    }
}
