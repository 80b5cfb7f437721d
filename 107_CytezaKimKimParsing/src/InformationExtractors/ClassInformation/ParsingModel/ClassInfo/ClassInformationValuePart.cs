/*
 * Holds one value that a class sets for a property: the owning KIM type, which is passed up to
 * ClassInformationPart, the property IRI, the parsed property the value relies on, the parsed name
 * and the default values. The properties are init-only, so a changed copy is made with a with
 * expression. The hand-written Deconstruct returns the five parts in constructor order, owner
 * first.
 */
using Cyteza.Kim.DataStructures;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using VDS.RDF;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Values;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    public record ClassInformationValuePart : ClassInformationPart
    {
        /// <summary>
        /// The property IRI defined for the value
        /// </summary>
        public Iri PropertyIri { get; init; }
        /// <summary>
        /// The property of the owner referenced by the value
        /// </summary>
        public ClassPropertyInformationPart ParsedProperty { get; init; }
        /// <summary>
        /// The parsed name of the value
        /// </summary>
        public string Name { get; init; }
        /// <summary>
        /// The default value definitions of the value
        /// </summary>
        public PropertyValues DefaultValues { get; init; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="OwnerKimType">The KIM type the part belongs to</param>
        /// <param name="PropertyIri">The IRI of the property the class defines a value for</param>
        /// <param name="ParsedProperty">The properly the value definition built on</param>
        /// <param name="Name">The parsed name of the value</param>
        /// <param name="DefaultValues">The default value definitions</param>
        public ClassInformationValuePart(KimEntityTypeInformation OwnerKimType, Iri PropertyIri, ClassPropertyInformationPart ParsedProperty, string Name, PropertyValues DefaultValues) : base(OwnerKimType)
        {
            // The parameters share the property names, so the this. qualifier is what sends each
            // argument to its property; without it the parameter would be assigned to itself and
            // the property would stay null.
            this.PropertyIri = PropertyIri;
            this.ParsedProperty = ParsedProperty;
            this.Name = Name;
            this.DefaultValues = DefaultValues;
        }
        /// <summary>
        /// Splits the value part into its components
        /// </summary>
        public void Deconstruct(out KimEntityTypeInformation OwnerKimType, out Iri PropertyIri, out ClassPropertyInformationPart ParsedProperty, out string Name, out PropertyValues DefaultValues)
        {
            // The order must match the constructor, and a property added to the record has to be
            // added here and in the constructor by hand.
            OwnerKimType = this.OwnerKimType;
            PropertyIri = this.PropertyIri;
            ParsedProperty = this.ParsedProperty;
            Name = this.Name;
            DefaultValues = this.DefaultValues;
        }
    }
}
