/*
 * Represents a parsed template container as a ParsedClass subtype that adds no state or behaviour
 * of its own. Instances are created only through the static Construct factory. Construct calls the
 * private constructor, which hands every value to the ParsedClass constructor. The object comes
 * back typed as IParsedClassResult, so the concrete type records what kind of class this is while
 * callers work through the interface.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Individuals;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes
{
    /// <summary>
    /// Descriptor for a TemplateContainer in the ontology that was successfully parsed.
    /// Example: DDS59PUS505Tu505sTC56.
    /// </summary>
    public class ParsedTemplateContainer : ParsedClass
    {
        /// <summary>
        /// Kept private so that Construct is the only way to create an instance. All ten arguments
        /// go to the base constructor unchanged and in the same order. The three annotation
        /// collections share one type, so swapping any two of them would still compile but would
        /// mix up class, data property and object property annotations.
        /// </summary>
        private ParsedTemplateContainer(IOWLClass owlClass, ICollection<IOWLClass> superClasses,
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions, ICollection<IOWLNamedIndividualParseResult> individuals,
            ICollection<IParsedAnnotation> parsedAnnotationsForClass, ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties,
            ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties, ImmutableOntology immutableOntology, BasicKimLibReasoner basicKimLibReasoner) : 
            base(owlClass, superClasses, quantifiedRestrictions, hasValueRestrictions, individuals, parsedAnnotationsForClass, parsedAnnotationsForDataProperties, 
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
            // Forwards its arguments by position without checking them, so null or empty
            // collections reach the base constructor as given. This return compiles only because
            // ParsedClass, directly or through an ancestor, implements IParsedClassResult.
            return new ParsedTemplateContainer(owlClass, superClasses, quantifiedRestrictions, hasValueRestrictions, individuals, parsedAnnotationsForClass,
                parsedAnnotationsForDataProperties, parsedAnnotationsForObjectProperties, immutableOntology, basicKimLibReasoner);
        }
    }
}
