/*
 * Resolves a single type to qualified names in agnostic, mutable and read-only variants, each with
 * its own optional namespace, and reports whether the underlying type is native.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
	/// <summary>
	/// This models a qualified typed the can be one of the native types supported by C# or a type from a possible external class library imported into the project.
	/// </summary>
	public record QualifiedType(UnqualifiedType UnqualifiedType, NameSpace AgnosticTypeNameSpace, NameSpace MutableTypeNameSpace, NameSpace ImmutableTypeNameSpace) : IQualifiedType
	{
		/// <summary>
		/// A null namespace leaves the unqualified type as is, such as int; otherwise it becomes
		/// Value.Type, so namespace System and type Int32 give System.Int32.
		/// </summary>
		public string AgnosticType => AgnosticTypeNameSpace == null ? UnqualifiedType.AgnosticType : $"{AgnosticTypeNameSpace.Value}.{UnqualifiedType.AgnosticType}";
		public string MutableType => MutableTypeNameSpace == null ? UnqualifiedType.MutableType : $"{MutableTypeNameSpace.Value}.{UnqualifiedType.MutableType}";
		public string ImmutableType => ImmutableTypeNameSpace == null ? UnqualifiedType.ImmutableType : $"{ImmutableTypeNameSpace.Value}.{UnqualifiedType.ImmutableType}";
		public bool IsNativeType => UnqualifiedType.IsNativeType;
	}
}
