/*
 * Gathers everything extracted for one KIM type: its value parts, the property parts those values
 * refer to and its super class links. Unlike the part records, it does not derive from
 * ClassInformationPart, so KimEntity plays the owner role for the whole group. Deconstruct hands
 * back the four members in constructor order.
 */
using Cyteza.Kim.DataStructures;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using VDS.RDF;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Values;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    /// <summary>
    /// Record equality compares the three sequences by reference, not by content, so two instances
    /// that hold equal items in separate collections are not equal.
    /// </summary>
    public record CombinedClassInformation
    {
        /// <summary>
        /// The KIM type the information belongs to
        /// </summary>
        public KimEntityTypeInformation KimEntity { get; init; }
        /// <summary>
        /// All values of the semantic information part that where extracted
        /// </summary>
        public IEnumerable<ClassInformationValuePart> Values { get; init; }
        /// <summary>
        /// The property parts the values belong to
        /// </summary>
        public IEnumerable<ClassPropertyInformationPart> Properties { get; init; }
        /// <summary>
        /// The information concerning the super classes of the type
        /// </summary>
        public IEnumerable<SuperClass> SuperClasses { get; init; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="KimEntity">The information about the KIM type the semantic information belongs to</param>
        /// <param name="Values">The value information part(s) extracted from the semantic description</param>
        /// <param name="Properties">The extracted semantic properties references by value(s)</param>
        /// <param name="SuperClasses">The information about the super class(es) (inheritance) of the type</param>
        public CombinedClassInformation(KimEntityTypeInformation KimEntity, IEnumerable<ClassInformationValuePart> Values, IEnumerable<ClassPropertyInformationPart> Properties, IEnumerable<SuperClass> SuperClasses)
        {
            this.KimEntity = KimEntity;
            // The sequences are stored as passed, not copied. A lazy LINQ query given here runs
            // again each time Values, Properties or SuperClasses is enumerated, and it may yield
            // different results if its source has changed.
            this.Values = Values;
            this.Properties = Properties;
            this.SuperClasses = SuperClasses;
        }
        /// <summary>
        /// Splits the combined information into its components
        /// </summary>
        public void Deconstruct(out KimEntityTypeInformation KimEntity, out IEnumerable<ClassInformationValuePart> Values, out IEnumerable<ClassPropertyInformationPart> Properties, out IEnumerable<SuperClass> SuperClasses)
        {
            // Nothing is checked for null, so any member comes back null if the constructor was
            // given null.
            KimEntity = this.KimEntity;
            Values = this.Values;
            Properties = this.Properties;
            SuperClasses = this.SuperClasses;
        }
    }
}
