/*
 * Wraps a class name in a record, so equal names compare equal.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record ImplementedClass(ClassName Class);
}
