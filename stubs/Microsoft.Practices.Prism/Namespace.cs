// Stand-in for Prism 4: the root namespace some callers import without using a type from it.
namespace Microsoft.Practices.Prism
{
    internal static class NamespaceAnchor
    {
    }
}
