/*
 * Describes a collection whose elements are an UnqualifiedType and renders it as C# type text. The
 * agnostic and immutable forms are IReadOnlyCollection and the mutable form is IList, each with a
 * matching constructor expression. Every string is rebuilt on demand from the element type's own
 * strings, so replacing either property through init shows up right away.
 */
using System.Runtime.CompilerServices;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record UnqualifiedCollectionType : IUnqualifiedType
    {
        private readonly UnqualifiedType unqualifiedBaseType;
        private readonly bool nullable;
        public UnqualifiedCollectionType(UnqualifiedType UnqualifiedBaseType, bool Nullable = false)
        {
            unqualifiedBaseType = UnqualifiedBaseType;
            nullable = Nullable;
        }

        // Exists specifically to provide the init modifier and enable side-by-side
        // creation of objects when the mutable/immutable classes are generated.
        public UnqualifiedType UnqualifiedBaseType { get => unqualifiedBaseType; init => unqualifiedBaseType = value; }
        public bool Nullable { get => nullable; init => nullable = value; }

        /// <summary>
        /// With element AgnosticType "Foo" and Nullable true this gives
        /// "IReadOnlyCollection&lt;Foo&gt;?"; the mutable form below also wraps the element's
        /// AgnosticType rather than its MutableType.
        /// </summary>
        public string AgnosticType => $"IReadOnlyCollection<{UnqualifiedBaseType.AgnosticType}>{NullableSuffix}";
        public string MutableType => $"IList<{UnqualifiedBaseType.AgnosticType}>{NullableSuffix}";
        /// <summary>
        /// The doubled braces yield a literal {0}, leaving a format pattern for the constructor
        /// argument; constructor text never gets the nullable suffix.
        /// </summary>
        public string MutableTypeConstructor => $"new List<{UnqualifiedBaseType.AgnosticType}>({{0}})";
        public string ImmutableType => $"IReadOnlyCollection<{UnqualifiedBaseType.ImmutableType}>{NullableSuffix}";
        public string ImmutableTypeConstructor => $"new ReadOnlyCollection<{UnqualifiedBaseType.ImmutableType}>({{0}})";
        private string NullableSuffix
        {
            get
            {
                if (!Nullable) return string.Empty;
                return "?";
            }
        }

        public void Deconstruct(out UnqualifiedType UnqualifiedBaseType, out bool Nullable)
        {
            UnqualifiedBaseType = this.UnqualifiedBaseType;
            Nullable = this.Nullable;
        }
    }
}
