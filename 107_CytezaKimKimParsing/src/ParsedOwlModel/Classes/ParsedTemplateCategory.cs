/*
 * Concrete parsed class for the template-category kind, built the same way as ParsedKimClass. It
 * holds no extra members and relies entirely on ParsedClass and OwlClassParseResult for its data.
 * Instances are made only through the static Construct factory, which forwards its ten arguments
 * unchanged. As a side effect of construction, every individual in the supplied collection is
 * linked to the new category object.
 */
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes
{
    public class ParsedTemplateCategory : ParsedClass
    {
        /// <summary>
        /// Kept private so outside code cannot bypass Construct. The body is empty because the base
        /// constructor already receives the inputs and registers the individuals.
        /// </summary>
        private ParsedTemplateCategory(IOWLClass owlClass,
            ICollection<IOWLClass> superClasses,
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions,
            ICollection<IOWLNamedIndividualParseResult> individuals,
            ICollection<IParsedAnnotation> parsedAnnotationsForClass,
            ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties,
            ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties,
            ImmutableOntology immutableOntology,
            BasicKimLibReasoner basicKimLibReasoner) : base(owlClass,
                                                            superClasses,
                                                            quantifiedRestrictions,
                                                            hasValueRestrictions,
                                                            individuals,
                                                            parsedAnnotationsForClass,
                                                            parsedAnnotationsForDataProperties,
                                                            parsedAnnotationsForObjectProperties,
                                                            immutableOntology,
                                                            basicKimLibReasoner)
        { }

        /// <summary>
        /// Returns the new category as IParsedClassResult. Nothing is validated or copied here; the
        /// collections go straight to the base classes. An empty individuals collection simply
        /// means no individual is linked to the result.
        /// </summary>
        public static IParsedClassResult Construct(IOWLClass owlClass,
            ICollection<IOWLClass> superClasses,
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions,
            ICollection<IOWLNamedIndividualParseResult> individuals,
            ICollection<IParsedAnnotation> parsedAnnotationsForClass,
            ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties,
            ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties,
            ImmutableOntology immutableOntology,
            BasicKimLibReasoner basicKimLibReasoner)
        {
            return new ParsedTemplateCategory(owlClass,
                                              superClasses,
                                              quantifiedRestrictions,
                                              hasValueRestrictions,
                                              individuals,
                                              parsedAnnotationsForClass,
                                              parsedAnnotationsForDataProperties,
                                              parsedAnnotationsForObjectProperties,
                                              immutableOntology,
                                              basicKimLibReasoner);
        }
    }
}
