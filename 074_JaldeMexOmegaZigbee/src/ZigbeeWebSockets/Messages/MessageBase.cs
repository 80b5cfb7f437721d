/*
 * Empty common base type, which XMessage derives from without inheriting any members.
 */
namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class MessageBase
    {
    }
}
