/*
 * Holds an interface's unqualified name together with a qualified name built from it.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record InterfaceName(UnqualifiedName UnqualifiedName, QualifiedName QualifiedName)
    {
        /// <summary>
        /// Both parts of the result always share the same unqualified name, because the qualified
        /// name is built from it and the agnostic, mutable and immutable namespaces.
        /// </summary>
        public static InterfaceName WithNameSpace(UnqualifiedName unqualifiedName, NameSpace agnosticNameSpace, NameSpace mutableNameSpace, NameSpace immutableNameSpace)
        {
            var qualifiedName = new QualifiedName(unqualifiedName, agnosticNameSpace, mutableNameSpace, immutableNameSpace);
            return new InterfaceName(unqualifiedName, qualifiedName);
        }
    }
}
