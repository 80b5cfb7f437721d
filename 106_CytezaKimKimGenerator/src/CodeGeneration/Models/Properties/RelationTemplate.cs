#nullable enable
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties
{
    /// <summary>
    /// A relation (object property) of a generated class.
    /// </summary>
    public class RelationTemplate : GeneratedPropertyTemplate, IRelationTemplate
    {
        public RelationTemplate(ObjectProperty objectProperty, RealClassTemplate owner, TypeTemplate typeTemplate, IEnumerable<Iri>? subPropertyIris = null)
            : base(owner, typeTemplate, subPropertyIris!)
        {
            ObjectProperty = objectProperty;
        }

        internal ObjectProperty ObjectProperty { get; }

        public override Iri? PropertyIri => ObjectProperty.ForPropertyExpression.Iri;

        public override string Name => NamingExtractor.ExtractNameFromIri(ObjectProperty.ForPropertyExpression.Iri);

        public override uint UpperBound => TypeCardinalityExtractor.ExtractCardinalityFrom(ObjectProperty.CardinalityConstraints, ObjectProperty.TypeConstraint).upperCardinality;

        public override uint LowerBound => TypeCardinalityExtractor.ExtractCardinalityFrom(ObjectProperty.CardinalityConstraints, ObjectProperty.TypeConstraint).lowerCardinality;
    }
}
