using NORSAVANCommon.Cloud;
using NORSAVANCommon.Node;
using NORSAVANCommon.Node.Common;

namespace DorroFen.Drivers.Common
{
    public abstract class MessageQueueObject
    {
        public string Address { get; set; }
        public string Message { get; set; }
        public abstract SendMessageResult Send(NodeHost host, Messaging messaging);       
    }
}
