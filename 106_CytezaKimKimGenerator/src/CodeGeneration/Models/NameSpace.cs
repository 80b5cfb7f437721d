/*
 * Wraps a namespace string in a record, giving it value equality.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record NameSpace(string Value);
}
