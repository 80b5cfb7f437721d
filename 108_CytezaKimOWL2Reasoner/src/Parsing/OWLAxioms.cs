/*
 * Holds the axioms gathered by the axiom parsers, with one read-only property per axiom kind; each
 * member is created with the instance and filled by adding to it. The HashSet members drop an
 * axiom equal to one already held, so equality on the axiom types decides what counts as a
 * duplicate. The annotation and property-assertion members are index types whose add behaviour is
 * defined by those types.
 */
using System.Collections.Generic;

using Cyteza.Kim.OWL2Reasoner.Vocab;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    public class OWLAxioms
    {
        public AnnotationAssertionIndex AnnotationAssertions { get; } = new AnnotationAssertionIndex();

        /// <summary>
        /// Class assertions naming a declared class and those naming an anonymous class expression
        /// share this one set.
        /// </summary>
        public HashSet<IOWLClassAssertionAxiom> ClassAssertions { get; } = new HashSet<IOWLClassAssertionAxiom>();

        public HashSet<IOWLSubClassOfAxiom> SubClassOfs { get; } = new HashSet<IOWLSubClassOfAxiom>();

        public HashSet<IOWLEquivalentClassesAxiom> EquivalentClasses { get; } = new HashSet<IOWLEquivalentClassesAxiom>();

        public HashSet<IOWLObjectPropertyDomainAxiom> ObjectPropertyDomainAxioms { get; } = new HashSet<IOWLObjectPropertyDomainAxiom>();

        public HashSet<IOWLObjectPropertyRangeAxiom> ObjectPropertyRangeAxioms { get; } = new HashSet<IOWLObjectPropertyRangeAxiom>();

        public HashSet<IOWLSubObjectPropertyOfAxiom> SubObjectPropertyOfs { get; } = new HashSet<IOWLSubObjectPropertyOfAxiom>();

        public HashSet<IOWLDataPropertyDomainAxiom> DataPropertyDomainAxioms { get; } = new HashSet<IOWLDataPropertyDomainAxiom>();

        public HashSet<IOWLDataPropertyRangeAxiom> DataPropertyRangeAxioms { get; } = new HashSet<IOWLDataPropertyRangeAxiom>();

        public HashSet<IOWLSubDataPropertyOfAxiom> SubDataPropertyOfs { get; } = new HashSet<IOWLSubDataPropertyOfAxiom>();

        public ObjectPropertyAssertionIndex ObjectPropertyAssertions { get; } = new ObjectPropertyAssertionIndex();

        public DataPropertyAssertionIndex DataPropertyAssertions { get; } = new DataPropertyAssertionIndex();
    }
}
