/*
 * Builds C# collection type names and constructor templates around a base type in agnostic,
 * mutable and read-only variants, adding "?" to type names when Nullable is set.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
	/// <summary>
	/// This models a Collection Type that might or not point to a native or non-native type.
	/// </summary>
	public record QualifiedCollectionType(QualifiedType QualifiedBaseType, bool Nullable = false) : IQualifiedType
	{
		public NameSpace AgnosticGenericTypeNameSpace = new("System.Collections.Generic");
		public NameSpace MutableGenericTypeNameSpace = new("System.Collections.Generic");
		public NameSpace ImmutableGenericTypeNameSpace = new("System.Collections.Generic");
		public string AgnosticType => $"IReadOnlyCollection<{QualifiedBaseType.AgnosticType}>{NullableSuffix}";
		public string MutableType => $"IList<{QualifiedBaseType.AgnosticType}>{NullableSuffix}";
		/// <summary>
		/// Doubled braces leave a literal {0} placeholder: for base type int this gives new
		/// List&lt;int&gt;({0}). Constructors never get the nullable suffix.
		/// </summary>
		public string MutableTypeConstructor => $"new List<{QualifiedBaseType.AgnosticType}>({{0}})";
		public string ImmutableType => $"IReadOnlyCollection<{QualifiedBaseType.ImmutableType}>{NullableSuffix}";
		public string ImmutableTypeConstructor => $"new ReadOnlyCollection<{QualifiedBaseType.ImmutableType}>({{0}})";
		private string NullableSuffix => Nullable ? "?" : string.Empty;
	}
}
