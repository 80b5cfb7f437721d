/*
 * Names a property IRI together with the KIM type it is assigned to. It stands alone rather than
 * deriving from ClassInformationPart, so it carries OwnerKimType itself, and it shares
 * IMixedClassInfoResult with SuperClass.
 */
using Cyteza.Kim.DataStructures;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Interfaces;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    public record PropertyInformationPart : IMixedClassInfoResult
    {
        /// <summary>
        /// The IRI of the property
        /// </summary>
        public Iri PropertyIri { get; init; }
        /// <summary>
        /// The KIM type the property is assigned to
        /// </summary>
        public KimEntityTypeInformation OwnerKimType { get; init; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="OwnerKimType">The KIM type the property is assigned to</param>
        /// <param name="PropertyIri">The IRI of the property the class defines a value for</param>
        public PropertyInformationPart(Iri PropertyIri, KimEntityTypeInformation OwnerKimType)
        {
            // Unlike the other records here, the IRI comes first and the owner second, both in the
            // constructor and in Deconstruct. The two types differ, so a call written in the
            // owner-first order of the other records does not build.
            this.PropertyIri = PropertyIri;
            this.OwnerKimType = OwnerKimType;
        }
        /// <summary>
        /// Splits the property information into its components
        /// </summary>
        public void Deconstruct(out Iri PropertyIri, out KimEntityTypeInformation OwnerKimType)
        {
            PropertyIri = this.PropertyIri;
            OwnerKimType = this.OwnerKimType;
        }
    }
}
