/*
 * Types joined by and or or. An or of Kim classes becomes a union interface (namespace Unions)
 * named after its members, such as IOperationKindOrIQualityKind, that each member class
 * implements; an and keeps its first member's type, which the others narrow.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types.Merged
{
    public abstract class MergedTypeTemplate : TypeTemplate
    {
        protected MergedTypeTemplate(IEnumerable<TypeTemplate> operands)
        {
            Operands = operands.ToList();
            if (Operands.Count == 0)
                throw new ArgumentException("A merged type needs at least one type.", nameof(operands));
        }

        public IReadOnlyList<TypeTemplate> Operands { get; }

        public override IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface =>
            BaseDependencies.Concat(Operands.SelectMany(o => o.RequiredDependenciesForInterface)).Distinct().ToList();

        public override IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass =>
            BaseDependencies.Concat(Operands.SelectMany(o => o.RequiredDependenciesForClass)).Distinct().ToList();
    }

    public class AndMergedTypeTemplate : MergedTypeTemplate
    {
        public AndMergedTypeTemplate(IEnumerable<TypeTemplate> operands) : base(operands) { }

        internal override UnqualifiedType BaseType => Operands[0].BaseType;

        internal override NameSpace? BaseNameSpace => Operands[0].BaseNameSpace;

        public override IEnumerable<KimTypeTemplate> UnionKimInterfaces => Operands[0].UnionKimInterfaces;
    }

    public class OrMergedTypeTemplate : MergedTypeTemplate
    {
        public OrMergedTypeTemplate(IEnumerable<TypeTemplate> operands) : base(operands) { }

        private IReadOnlyList<KimTypeTemplate> KimOperands => Operands.OfType<KimTypeTemplate>().Distinct().ToList();

        private bool IsUnion => Operands.All(o => o is KimTypeTemplate) && KimOperands.Count > 1;

        internal override UnqualifiedType BaseType
        {
            get
            {
                if (IsUnion)
                {
                    var members = KimOperands.Select(k => k.BaseType).ToList();
                    return new UnqualifiedType(
                        string.Join("Or", members.Select(m => m.AgnosticType)),
                        string.Join("Or", members.Select(m => m.MutableType)),
                        string.Join("Or", members.Select(m => m.ImmutableType)),
                        false);
                }

                var types = Operands.Select(o => o.BaseType).Distinct().ToList();
                return types.Count == 1 ? types[0] : new UnqualifiedType("object", "object", "object", true);
            }
        }

        internal override NameSpace? BaseNameSpace
        {
            get
            {
                if (IsUnion)
                    return Config.NamespaceConfig.UnionsNamespace;
                var nameSpaces = Operands.Select(o => o.BaseNameSpace).Distinct().ToList();
                return nameSpaces.Count == 1 && Operands.Select(o => o.BaseType).Distinct().Count() == 1 ? nameSpaces[0] : null;
            }
        }

        public override IEnumerable<KimTypeTemplate> UnionKimInterfaces => IsUnion ? KimOperands : Enumerable.Empty<KimTypeTemplate>();
    }
}
