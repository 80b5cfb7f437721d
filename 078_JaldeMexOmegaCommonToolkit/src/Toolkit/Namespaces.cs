/*
 * Namespaces of the toolkit that the screens import but whose members none of them calls in this
 * code base. A namespace of another assembly is only visible through a type in it, so each holds
 * one internal marker; the static class DebugExtensions is what ZoneViewModel imports with
 * "using static".
 */
namespace JaldeMex.Omega.Common.Toolkit.Extensions
{
    public static class DebugExtensions
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.Wpf
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.Converters
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.ObservableModel
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.Reflection
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.Strings
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.Options
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.Commands
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.Controls.SimpleCheckBoxList
{
    internal static class NamespaceMarker
    {
    }
}

namespace JaldeMex.Omega.Common.Toolkit.ViewModel
{
    internal static class NamespaceMarker
    {
    }
}
