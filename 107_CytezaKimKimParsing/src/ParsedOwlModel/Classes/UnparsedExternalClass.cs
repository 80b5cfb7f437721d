/*
 * Stands for an external class that the model keeps unparsed, as a concrete UnparsedClass with no
 * members beyond its factory. Construct is the only entry point: it calls the private constructor,
 * which forwards everything through UnparsedClass to OwlClassParseResult. The object is returned
 * as IParsedClassResult, the same interface the parsed template classes return, so callers can
 * hold parsed and unparsed results together.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Individuals;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes
{
    /// <summary>
    /// Descriptor for an unparsed external class in the ontology that was successfully parsed.
    /// Example: CYTEZA3.ProductType.DumInterfaceDevice
    /// </summary>
    public class UnparsedExternalClass : UnparsedClass
    {
        /// <summary>
        /// The class annotations arrive here as parsedAnnotationForClass and move on in the sixth
        /// position. All three annotation collections share one type, so only their order keeps
        /// class, data property and object property annotations apart.
        /// </summary>
        private UnparsedExternalClass(IOWLClass owlClass, ICollection<IOWLClass> superClasses, 
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions, ICollection<IOWLNamedIndividualParseResult> individuals,
            ICollection<IParsedAnnotation> parsedAnnotationForClass, ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties,
            ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties, ImmutableOntology immutableOntology, BasicKimLibReasoner basicKimLibReasoner) :
            base(owlClass, superClasses, quantifiedRestrictions, hasValueRestrictions, individuals, parsedAnnotationForClass, parsedAnnotationsForDataProperties,
                parsedAnnotationsForObjectProperties, immutableOntology, basicKimLibReasoner)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public static IParsedClassResult Construct(IOWLClass owlClass, ICollection<IOWLClass> superClasses,
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions, ICollection<IOWLNamedIndividualParseResult> individuals, 
            ICollection<IParsedAnnotation> parsedAnnotationsForClass,
            ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties, 
            ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties, ImmutableOntology immutableOntology, BasicKimLibReasoner basicKimLibReasoner)
        {
            // Returning the object as IParsedClassResult compiles only because UnparsedClass,
            // through OwlClassParseResult or an ancestor of it, implements that interface.
            // Arguments pass by position with no checks, so nulls go on to the base constructors
            // as given.
            return new UnparsedExternalClass(owlClass, superClasses, quantifiedRestrictions, hasValueRestrictions, individuals, parsedAnnotationsForClass,
                parsedAnnotationsForDataProperties, parsedAnnotationsForObjectProperties, immutableOntology, basicKimLibReasoner);
        }
    }
}
