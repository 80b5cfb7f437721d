/*
 * Describes an anonymous instance that a class defines as the value of one of its properties: the
 * owner type, the property IRI and its parsed property, the parsed name, the KIM type of the
 * created instance and its value definitions. AllPropertyToDefaultValues keeps one dictionary per
 * occurrence, each mapping a property IRI of the target type to its default values, so a template
 * that occurs twice gives a list of two dictionaries. Deconstruct yields the six parts in
 * constructor order.
 */
using Cyteza.Kim.DataStructures;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using VDS.RDF;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Values;
using System.Collections.Generic;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    /// <summary>
    /// Value equality of the record compares AllPropertyToDefaultValues by reference, so two
    /// templates built from separate but identical lists are not equal.
    /// </summary>
    public record AnonymousTemplateForClass : ClassInformationPart
    {       
        /// <summary>
        /// The IRI of the property the anonymous definition is assigned to
        /// </summary>
        public Iri PropertyIri { get; init; }
        /// <summary>
        /// The property of the owner known to reference the part of the class
        /// </summary>
        public ClassPropertyInformationPart ParsedProperty { get; init; }
        /// <summary>
        /// The parser name of the anonymous instance
        /// </summary>
        public string Name { get; init; }
        /// <summary>
        /// The KIM type of the instance defined
        /// </summary>
        public KimEntityTypeInformation TargetType { get; init; }
        /// <summary>
        /// The value definitions for the instance which may occur multiple times
        /// </summary>
        public List<Dictionary<Iri, PropertyValues>> AllPropertyToDefaultValues { get; init; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="OwnerKimType">The KIM type the anonymous instance definition belongs to</param>
        /// <param name="PropertyIri">The IRI of the property the class defines a value for</param>
        /// <param name="ParsedProperty">The properly the value definition built on</param>
        /// <param name="Name">The parsed name of the value</param>
        /// <param name="TargetType">The KIM type of the defined anonymous instance</param>
        /// <param name="AllPropertyToDefaultValues">The value definitions on the anonymous instance</param>
        public AnonymousTemplateForClass(KimEntityTypeInformation OwnerKimType, Iri PropertyIri, ClassPropertyInformationPart ParsedProperty, string Name, KimEntityTypeInformation TargetType, List<Dictionary<Iri, PropertyValues>> AllPropertyToDefaultValues) : base(OwnerKimType)
        {
            this.PropertyIri = PropertyIri;
            this.ParsedProperty = ParsedProperty;
            this.Name = Name;
            this.TargetType = TargetType;
            // The list is stored by reference, so later changes made through the caller's list
            // show up here; init-only stops the property from being reassigned, not the list or
            // its dictionaries from being edited. Each dictionary holds a single entry per
            // property IRI, so each occurrence keeps one PropertyValues per property.
            this.AllPropertyToDefaultValues = AllPropertyToDefaultValues;
        }
        /// <summary>
        /// Splits the anonymous instance definition into its components
        /// </summary>
        public void Deconstruct(out KimEntityTypeInformation OwnerKimType, out Iri PropertyIri, out ClassPropertyInformationPart ParsedProperty, out string Name, out KimEntityTypeInformation TargetType, out List<Dictionary<Iri, PropertyValues>> AllPropertyToDefaultValues)
        {
            OwnerKimType = this.OwnerKimType;
            PropertyIri = this.PropertyIri;
            ParsedProperty = this.ParsedProperty;
            Name = this.Name;
            TargetType = this.TargetType;
            AllPropertyToDefaultValues = this.AllPropertyToDefaultValues;
        }
    }
}
