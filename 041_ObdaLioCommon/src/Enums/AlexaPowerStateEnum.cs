/*
 * Power states. ON is 0, so an unset field reads ON.
 */
namespace ObdaLio.Common.Enums
{
    [System.Serializable]
    public enum AlexaPowerStateEnum
    {
        ON,
        OFF
    }
}
