/*
 * Abstract base for the parsed class kinds. It passes every ontology input unchanged to
 * OwlClassParseResult: the class, superclasses, restrictions, individuals, annotations, ontology
 * and reasoner. It then links the new object back to each of its individuals. Concrete kinds such
 * as ParsedKimClass and ParsedTemplateCategory reach it through their static Construct factories.
 */
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes
{
    public abstract class ParsedClass : OwlClassParseResult
    {
        /// <summary>
        /// Kind tag for parsed classes; two of its members share names with the concrete classes
        /// ParsedKimClass and ParsedTemplateCategory.
        /// </summary>
        internal enum ParsedClassType
        {
            None,
            External,                   // Indicates, that the class belongs to the prefix groups of IMMUTABLE or KIM
            ParsedKimClass,
            ParsedTemplateContainer,
            ParsedTemplateInstance,
            ParsedTemplateCategory

        }

        protected ParsedClass(IOWLClass owlClass,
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
        {
            foreach (var individual in individuals)
            {
                // This runs during base construction, before any derived constructor body, so the
                // individual receives the object before any subclass-specific setup. An empty
                // individuals collection registers nothing.
                individual.Add(this);
            }
        }
    }
}
