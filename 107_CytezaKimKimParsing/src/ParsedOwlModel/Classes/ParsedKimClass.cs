/*
 * Concrete parsed class for Kim ontology classes that sit outside the template concept, adding no
 * state or behaviour of its own. Callers create it only through Construct, which forwards all ten
 * inputs to the private constructor and from there to ParsedClass. Each call therefore also
 * registers the new object with every individual passed in. The result is handed back typed as
 * IParsedClassResult.
 */
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes
{
    /// <summary>
    /// A Class in the Kim Ontology that is not part of the Template Concept
    /// </summary>
    public class ParsedKimClass : ParsedClass
    {
        /// <summary>
        /// Private so that Construct is the single entry point. The body is empty because all
        /// setup, including the back-links to individuals, happens in ParsedClass and
        /// OwlClassParseResult.
        /// </summary>
        private ParsedKimClass(IOWLClass owlClass,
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
        /// Factory that returns the new class behind the IParsedClassResult interface. Arguments
        /// pass through in the same order without checks, so handling of bad input is left to the
        /// base constructors. The individuals collection is enumerated there, and each element
        /// gains a reference to the returned object.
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
            return new ParsedKimClass(owlClass,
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
