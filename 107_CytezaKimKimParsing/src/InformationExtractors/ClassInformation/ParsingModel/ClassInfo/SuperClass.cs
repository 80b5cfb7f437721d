/*
 * Records one inheritance link, in which the owner type, passed to ClassInformationPart, inherits
 * from SuperType. It also implements IMixedClassInfoResult, which it shares with
 * PropertyInformationPart, so both can be handled through that interface. Deconstruct returns the
 * owner and then the super type, the same order as the constructor.
 */
using Cyteza.Kim.DataStructures;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Interfaces;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using System.Linq;
using VDS.RDF;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    public record SuperClass : ClassInformationPart, IMixedClassInfoResult
    {        
        /// <summary>
        /// The KIM type the class inherits from
        /// </summary>
        public KimEntityTypeInformation SuperType { get; init; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="OwnerKimType">The KIM type that defines the inheritance</param>
        /// <param name="SuperType">The KIM type that is inherited from</param>
        public SuperClass(KimEntityTypeInformation OwnerKimType, KimEntityTypeInformation SuperType) : base(OwnerKimType)
        {
            // Only SuperType is set here; the base constructor keeps the owner, which Deconstruct
            // reads back through this.OwnerKimType.
            this.SuperType = SuperType;
        }
        /// <summary>
        /// Splits the inheritance information into its components
        /// </summary>
        public void Deconstruct(out KimEntityTypeInformation OwnerKimType, out KimEntityTypeInformation SuperType)
        {
            OwnerKimType = this.OwnerKimType;
            SuperType = this.SuperType;
        }
    }
}
