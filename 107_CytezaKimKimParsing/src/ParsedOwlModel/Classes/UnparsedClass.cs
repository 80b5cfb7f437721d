/*
 * Serves as an abstract common type for class parse results that derive from OwlClassParseResult
 * rather than from ParsedClass. It adds no members beyond a protected constructor, so its only
 * role is to let concrete subclasses such as UnparsedExternalClass share one base type.
 */
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Individuals;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes
{
    /// <summary>
    /// Represents a readonly parse result on a successfully parse found owl class but not concrete applicable.
    /// Can be a DataPreOwlClass for example.
    /// </summary>
    public abstract class UnparsedClass : OwlClassParseResult
    {
        /// <summary>
        /// Protected because the class is abstract and only subclasses may call it. It forwards all
        /// ten arguments unchanged and in the same order to OwlClassParseResult. Any change to that
        /// parameter list must be matched in every subclass constructor.
        /// </summary>
        protected UnparsedClass(IOWLClass owlClass, ICollection<IOWLClass> superClasses, 
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions, ICollection<IOWLNamedIndividualParseResult> individuals,
            ICollection<IParsedAnnotation> parsedAnnotationsForClass, ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties,
            ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties, ImmutableOntology immutableOntology, BasicKimLibReasoner basicKimLibReasoner) : 
            base(owlClass, superClasses, quantifiedRestrictions, hasValueRestrictions, individuals, parsedAnnotationsForClass, parsedAnnotationsForDataProperties, 
                parsedAnnotationsForObjectProperties, immutableOntology, basicKimLibReasoner)
        {
        }
    }
}
