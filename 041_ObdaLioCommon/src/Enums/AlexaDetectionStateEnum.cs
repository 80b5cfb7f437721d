/*
 * Detection states. DETECTED is 0, the default of any unset field.
 */
namespace ObdaLio.Common.Enums
{
    [System.Serializable]
    public enum AlexaDetectionStateEnum
    {
        DETECTED,
        NOT_DETECTED
    }
}
