/*
 * Pairs an interface name with two flags that both default to false.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record ImplementedInterface(InterfaceName Interface, bool isClassWhileInterfaceRequired = false, bool isInterfaceWhileClassRequired = false);
}
