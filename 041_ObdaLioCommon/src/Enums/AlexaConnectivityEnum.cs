/*
 * Reachability states. OK is 0, so an unset value reads OK.
 */
namespace ObdaLio.Common.Enums
{
    [System.Serializable]
    public enum AlexaConnectivityEnum
    {
        OK,
        UNREACHABLE
    }
}
