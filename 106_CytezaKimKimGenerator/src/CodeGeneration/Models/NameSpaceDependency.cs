/*
 * Groups one namespace each for the agnostic, mutable and immutable variants.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record NameSpaceDependency(NameSpace ForAgnostic, NameSpace ForMutable, NameSpace ForImmutable);
}
