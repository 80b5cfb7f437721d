/*
 * Holds the agnostic, mutable and immutable type text for one type, plus a native flag, as a
 * record compared by value. UnqualifiedCollectionType reads the agnostic and immutable text when
 * it wraps this type as an element. Values are stored exactly as given, with no check for null or
 * empty text.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record UnqualifiedType : IUnqualifiedType
    {
        private readonly string agnosticType;
        private readonly string mutableType;
        private readonly string immutableType;
        private readonly bool isNativeType;
        public UnqualifiedType(string AgnosticType, string MutableType, string ImmutableType, bool IsNativeType = false)
        {
            agnosticType = AgnosticType;
            mutableType = MutableType;
            immutableType = ImmutableType;
            isNativeType = IsNativeType;
        }
        public string AgnosticType { get => agnosticType; init => agnosticType = value; }
        public string MutableType { get => mutableType; init => mutableType = value; }
        public string ImmutableType { get => immutableType; init => immutableType = value; }
        public bool IsNativeType { get => isNativeType; init => isNativeType = value; }

        /// <summary>
        /// Deconstructs in constructor order, so var (a, m, i, native) = t mirrors new
        /// UnqualifiedType(a, m, i, native).
        /// </summary>
        public void Deconstruct(out string AgnosticType, out string MutableType, out string ImmutableType, out bool IsNativeType)
        {
            AgnosticType = this.AgnosticType;
            MutableType = this.MutableType;
            ImmutableType = this.ImmutableType;
            IsNativeType = this.IsNativeType;
        }
    }
}
