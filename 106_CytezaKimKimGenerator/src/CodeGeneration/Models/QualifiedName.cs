/*
 * Joins an unqualified name with an optional namespace for each variant.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
	public record QualifiedName(UnqualifiedName UnqualifiedName, NameSpace AgnosticNameSpace, NameSpace MutableNameSpace, NameSpace ImmutableNameSpace)
	{
		/// <summary>
		/// A null namespace yields the bare name; otherwise Value and name are joined with a dot,
		/// so namespace A.B and name C give A.B.C.
		/// </summary>
		public string AgnosticName => AgnosticNameSpace == null ? UnqualifiedName.AgnosticName : $"{AgnosticNameSpace.Value}.{UnqualifiedName.AgnosticName}";
		public string MutableName => MutableNameSpace == null ? UnqualifiedName.MutableName : $"{MutableNameSpace.Value}.{UnqualifiedName.MutableName}";
		public string ImmutableName => ImmutableNameSpace == null ? UnqualifiedName.ImmutableName : $"{ImmutableNameSpace.Value}.{UnqualifiedName.ImmutableName}";
	}
}
