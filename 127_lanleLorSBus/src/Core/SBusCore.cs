// The namespace lanleLor.SBus.Core, which SBusStrandAddHeaderViewModel imports without using a type from it.
namespace lanleLor.SBus.Core
{
    internal static class NamespaceAnchor
    {
    }
}
