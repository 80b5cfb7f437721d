/*
 * Index for looking up class assertion axioms by the class expression or the individual they
 * involve. It also finds annotation assertion axioms by their subject, given as an annotation
 * subject, an IRI or an entity.
 */
using Cyteza.Kim.Common.Rfc3987;
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLAssertionAxiomIndex
    {
        IEnumerable<IOWLClassAssertionAxiom> ClassAssertionAxioms(IOWLClassExpression classExpression);
        IEnumerable<IOWLClassAssertionAxiom> ClassAssertionAxioms(IOWLIndividual individual);
        IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLAnnotationSubject annotationSubject);
        IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(Iri iri);
        IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLEntity entity);
        /// <summary>
        /// These two-argument overloads narrow the subject match to axioms that use the given
        /// annotation property, taking the subject in the same three forms as the single-argument
        /// lookups.
        /// </summary>
        IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLAnnotationSubject subject, IOWLAnnotationProperty property);
        IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(Iri subject, IOWLAnnotationProperty property);
        IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLEntity subject, IOWLAnnotationProperty property);
    }
}
