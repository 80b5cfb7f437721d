/*
 * Pairs a bare name with its qualified form. WithNameSpace builds the QualifiedName from the same
 * unqualified name and three namespaces: agnostic, mutable and immutable.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record ClassName(UnqualifiedName UnqualifiedName, QualifiedName QualifiedName)
    {
        public static ClassName WithNameSpace(UnqualifiedName unqualifiedName,
            NameSpace agnosticNameSpace, NameSpace mutableNameSpace, NameSpace immutableNameSpace)
        {
            var qualifiedName = new QualifiedName(unqualifiedName, agnosticNameSpace, mutableNameSpace, immutableNameSpace);
            return new ClassName(unqualifiedName, qualifiedName);
        }
    }
}
