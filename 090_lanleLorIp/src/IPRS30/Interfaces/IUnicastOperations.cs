using CookComputing.XmlRpc;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    /// <summary>The router's XML-RPC unicast table service (port 19002).</summary>
    public interface IUnicastOperations : IXmlRpcProxy
    {
        [XmlRpcMethod("unicast.isActive")]
        int IsActive();

        [XmlRpcMethod("unicast.getNumberOfSupportedAddresses")]
        int GetNumberOfSupportedAddresses();

        [XmlRpcMethod("unicast.getGroupName")]
        string GetGroupName();

        [XmlRpcMethod("unicast.setGroupName")]
        int SetGroupName(string groupName);

        [XmlRpcMethod("unicast.getAddresses")]
        string[] GetAddresses();

        [XmlRpcMethod("unicast.setAddresses")]
        int SetAddresses(string[] addresses);
    }
}
