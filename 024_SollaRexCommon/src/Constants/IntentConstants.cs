/*
 * Holds the four request intent names; each joins the action.devices prefix with an upper-case
 * intent word.
 */
namespace SollaRex.Common.Constants
{
    public class IntentConstants
    {
        public const string Query = "action.devices.QUERY";
        public const string Execute = "action.devices.EXECUTE";
        public const string Sync = "action.devices.SYNC";
        public const string Disconnect = "action.devices.DISCONNECT";
    }
}
