/*
 * The native C# types that datatype properties map to.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types.Native
{
    public abstract class NativeTypeTemplate : TypeTemplate
    {
        private readonly string typeName;
        private readonly NameSpace? nameSpace;

        protected NativeTypeTemplate(string typeName, string? nameSpace = null)
        {
            this.typeName = typeName;
            this.nameSpace = nameSpace is null ? null : new NameSpace(nameSpace);
        }

        internal override UnqualifiedType BaseType => new(typeName, typeName, typeName, true);

        internal override NameSpace? BaseNameSpace => nameSpace;
    }

    public class StringTemplate : NativeTypeTemplate
    {
        public StringTemplate() : base("string") { }
    }

    public class IntTemplate : NativeTypeTemplate
    {
        public IntTemplate() : base("long") { }
    }

    public class UIntTemplate : NativeTypeTemplate
    {
        public UIntTemplate() : base("ulong") { }
    }

    public class FloatTemplate : NativeTypeTemplate
    {
        public FloatTemplate() : base("float") { }
    }

    public class DoubleTemplate : NativeTypeTemplate
    {
        public DoubleTemplate() : base("double") { }
    }

    public class BoolTemplate : NativeTypeTemplate
    {
        public BoolTemplate() : base("bool") { }
    }

    public class DateTimeTemplate : NativeTypeTemplate
    {
        public DateTimeTemplate() : base("DateTime", "System") { }
    }

    public class LangStringTemplate : NativeTypeTemplate
    {
        public LangStringTemplate() : base("ILanguageTaggedString", "Cyteza.Kim.Common.TaggedString.Interfaces") { }
    }
}
