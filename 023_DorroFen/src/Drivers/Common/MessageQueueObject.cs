using BOSCommon.Cloud;
using BOSCommon.Node;
using BOSCommon.Node.Common;

namespace DorroFen.Drivers.Common
{
    /// <summary>
    /// Base for queued outgoing messages: holds destination and body, while each subclass sends
    /// through the host and Messaging node.
    /// </summary>
    public abstract class MessageQueueObject
    {
        public string Address { get; set; }
        public string Message { get; set; }
        public abstract SendMessageResult Send(NodeHost host, Messaging messaging);       
    }
}
