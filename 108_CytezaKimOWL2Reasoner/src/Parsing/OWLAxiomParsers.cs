/*
 * Turns indexed RDF statements into OWL axioms and collects them all in the single Axioms
 * container. Parse runs a fixed sequence of passes. Each pass calls
 * indexedStatements.ApplyWithPredicate with a lambda that type-tests the subject and object, looks
 * up their entities, and adds one axiom. Entities come from the OWLDeclarations passed to the
 * constructor, and anonymous class expressions come from the shared dictionary, so both must
 * already be filled before Parse runs. A statement whose terms are not found in either adds
 * nothing. Property assertions are matched per declared property IRI, while class and
 * property-hierarchy statements are matched by one fixed RDF or OWL predicate.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Vocabularies.Predefined;

using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    using Vocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    internal class OWLAxiomParsers
    {
        private readonly IndexedStatements indexedStatements;

        private readonly OWLDeclarations declarations;

        /// <summary>
        /// Keyed by the RDF node that stands for the expression. Class assertion, equivalence and
        /// subclass parsing look up the statement's object node here when it is not a declared
        /// named class.
        /// </summary>
        private readonly ConcurrentDictionary<IRDFIdentifier, IOWLAnonymousClassExpression> anonymousClassExpressions;

        /// <summary>
        /// One shared zero-length array is passed as the annotation set of every axiom built here.
        /// Adding to it through ICollection throws NotSupportedException, because arrays are fixed
        /// size.
        /// </summary>
        private static ICollection<IOWLAnnotation> NoAnnotations { get; } = Array.Empty<IOWLAnnotation>();

        public OWLAxiomParsers(IndexedStatements indexedStatements, OWLDeclarations declarations, ConcurrentDictionary<IRDFIdentifier, IOWLAnonymousClassExpression> anonymousClassExpressions)
        {
            this.indexedStatements = indexedStatements;
            this.declarations = declarations;
            this.anonymousClassExpressions = anonymousClassExpressions;
        }

        /// <summary>
        /// Created once per instance, so calling Parse again adds into the same sets rather than
        /// starting fresh.
        /// </summary>
        public OWLAxioms Axioms { get; } = new OWLAxioms();

        public void Parse()
        {
            ParseAnnotationAssertionAxioms();
            ParseClassAssertionAxioms();
            ParseObjectPropertyAssertionAxioms();
            ParseDataPropertyAssertionAxioms();

            ParseEquivalentClassesAxioms();
            ParseSubClassOfAxioms();

            ParseSubPropertyOfAxioms();

            ParsePropertyDomainAxioms();
            ParsePropertyRangeAxioms();
        }

        /// <summary>
        /// Makes one pass per declared annotation property, so an annotation predicate that was
        /// never declared yields no assertions. Blank-node subjects are skipped, and the object
        /// must already be an IOWLAnnotationValue node.
        /// </summary>
        private void ParseAnnotationAssertionAxioms()
        {
            foreach (KeyValuePair<Iri, IOWLAnnotationProperty> kvp in declarations.OWLAnnotationProperties)
                indexedStatements.ApplyWithPredicate(
                    kvp.Key, 
                    (IRDFIdentifier subject, IRDFNode @object)
                        => subject is RDFUri s 
                        && @object is IOWLAnnotationValue o
                        && Axioms.AnnotationAssertions.Add(new OWLAnnotationAssertionAxiom(s, kvp.Value, o, NoAnnotations)));
        }

        /// <summary>
        /// Assert is evaluated before the object is examined, so it runs for every URI subject of
        /// rdf:type, even when the type is no known class. A named declared class is tried first.
        /// The anonymous lookup runs when that branch is false, which includes the case where Add
        /// returns false.
        /// </summary>
        private void ParseClassAssertionAxioms()
        {
            indexedStatements.ApplyWithPredicate(
                Vocabularies.Iri(RDF.type), 
                (IRDFIdentifier subj, IRDFNode obj)
                    => subj is RDFUri s
                    && declarations.OWLNamedIndividuals.Assert(s.Iri) is IOWLNamedIndividual individual
                    && (obj is RDFUri cu
                        && declarations.OWLClasses.TryGetValue(cu.Iri, out IOWLClass cls)
                        && Axioms.ClassAssertions.Add(new OWLClassAssertionAxiom(individual, cls, NoAnnotations))
                        ||
                        obj is IRDFIdentifier ce
                        && anonymousClassExpressions.TryGetValue(ce, out IOWLAnonymousClassExpression ace)
                        && Axioms.ClassAssertions.Add(new OWLClassAssertionAxiom(individual, ace, NoAnnotations))));
        }

        /// <summary>
        /// The left side must be a declared named class, so statements with blank-node subjects are
        /// skipped. For example, A equivalentClass B with both declared yields an axiom over the
        /// array {A, B}. If B is a blank node with an anonymous expression, the axiom is built over
        /// {A, that expression}.
        /// </summary>
        private void ParseEquivalentClassesAxioms()
        {
            indexedStatements.ApplyWithPredicate(
                Vocabularies.Iri(OWL2.equivalentClass), 
                (IRDFIdentifier subj, IRDFNode obj)
                    => subj is RDFUri lhsUri
                    && declarations.OWLClasses.TryGetValue(lhsUri.Iri, out IOWLClass lhsIOWLClass)
                    && (obj is RDFUri rhsUri
                        && declarations.OWLClasses.TryGetValue(rhsUri.Iri, out IOWLClass rhsIOWLClass)
                        && Axioms.EquivalentClasses.Add(new OWLEquivalentClassesAxiom(new[] { lhsIOWLClass, rhsIOWLClass }, NoAnnotations))
                        ||
                        obj is IRDFIdentifier ce
                        && anonymousClassExpressions.TryGetValue(ce, out IOWLAnonymousClassExpression ace)
                        && Axioms.EquivalentClasses.Add(new OWLEquivalentClassesAxiom(new IOWLClassExpression[] { lhsIOWLClass, ace }, NoAnnotations))));
        }

        /// <summary>
        /// Uses the same shape as equivalence: the subclass must be a declared named class, and the
        /// superclass is either a declared named class or a recorded anonymous expression. Any
        /// other object adds nothing.
        /// </summary>
        private void ParseSubClassOfAxioms()
        {
            indexedStatements.ApplyWithPredicate(
                Vocabularies.Iri(RDFS.subClassOf), 
                (IRDFIdentifier subj, IRDFNode obj)
                    => subj is RDFUri lhsUri
                    && declarations.OWLClasses.TryGetValue(lhsUri.Iri, out IOWLClass lhsIOWLClass)
                    && (obj is RDFUri rhsUri
                        && declarations.OWLClasses.TryGetValue(rhsUri.Iri, out IOWLClass rhsIOWLClass)
                        && Axioms.SubClassOfs.Add(new OWLSubClassOfAxiom(lhsIOWLClass, rhsIOWLClass, NoAnnotations))
                        ||
                        obj is IRDFIdentifier ce
                        && anonymousClassExpressions.TryGetValue(ce, out IOWLAnonymousClassExpression ace)
                        && Axioms.SubClassOfs.Add(new OWLSubClassOfAxiom(lhsIOWLClass, ace, NoAnnotations))));
        }

        /// <summary>
        /// Runs per declared object property and needs URIs at both ends, so literal or blank-node
        /// objects are ignored. Both subject and object are passed through
        /// OWLNamedIndividuals.Assert to get their individuals.
        /// </summary>
        private void ParseObjectPropertyAssertionAxioms()
        {
            foreach (KeyValuePair<Iri, IOWLObjectProperty> kvp in declarations.OWLObjectProperties)
                indexedStatements.ApplyWithPredicate(
                    kvp.Key, 
                    (IRDFIdentifier subj, IRDFNode obj)
                         => subj is RDFUri sub
                         && obj is RDFUri obu
                         && Axioms.ObjectPropertyAssertions.Add(new OWLObjectPropertyAssertionAxiom(
                             declarations.OWLNamedIndividuals.Assert(sub.Iri),
                             kvp.Value,
                             declarations.OWLNamedIndividuals.Assert(obu.Iri),
                             NoAnnotations)));
        }

        /// <summary>
        /// Runs per declared data property. The object must be a literal, which is stored as-is,
        /// and the subject becomes a named individual through Assert.
        /// </summary>
        private void ParseDataPropertyAssertionAxioms()
        {
            foreach (KeyValuePair<Iri, IOWLDataProperty> kvp in declarations.OWLDataProperties)
                indexedStatements.ApplyWithPredicate(
                    kvp.Key, 
                    (IRDFIdentifier subj, IRDFNode obj)
                         => subj is RDFUri sub
                         && obj is RDFLiteral lit
                         && Axioms.DataPropertyAssertions.Add(new OWLDataPropertyAssertionAxiom(
                             declarations.OWLNamedIndividuals.Assert(sub.Iri),
                             kvp.Value,
                             lit,
                             NoAnnotations)));
        }

        /// <summary>
        /// The object-property form is tried first. The data-property form runs only when the first
        /// returns false, so a pair that mixes an object property with a data property produces no
        /// axiom.
        /// </summary>
        private void ParseSubPropertyOfAxioms()
        {
            indexedStatements.ApplyWithPredicate(
                Vocabularies.Iri(RDFS.subPropertyOf), 
                (IRDFIdentifier subj, IRDFNode obj)
                    => subj is RDFUri lhsUri
                    && obj is RDFUri rhsUri
                    && (SubObjectPropertyOf(lhsUri.Iri, rhsUri.Iri) || SubDataPropertyOf(lhsUri.Iri, rhsUri.Iri)));
        }

        /// <summary>
        /// Only named URI domains are handled here. The object-property helper is tried first, then
        /// the data-property one, and both require the domain to be a declared class.
        /// </summary>
        private void ParsePropertyDomainAxioms()
        {
            indexedStatements.ApplyWithPredicate(
                Vocabularies.Iri(RDFS.domain), 
                (IRDFIdentifier subj, IRDFNode obj)
                    => subj is RDFUri lhsUri
                    && obj is RDFUri rhsUri
                    && (ObjectPropertyDomainAxiom(lhsUri.Iri, rhsUri.Iri) || DataPropertyDomainAxiom(lhsUri.Iri, rhsUri.Iri)));
        }

        /// <summary>
        /// The object-property range must be a declared class, while the data-property range must
        /// be a declared datatype.
        /// </summary>
        private void ParsePropertyRangeAxioms()
        {
            indexedStatements.ApplyWithPredicate(
                Vocabularies.Iri(RDFS.range), 
                (IRDFIdentifier subj, IRDFNode obj)
                    => subj is RDFUri lhsUri
                    && obj is RDFUri rhsUri
                    && (ObjectPropertyRangeAxiom(lhsUri.Iri, rhsUri.Iri) || DataPropertyRangeAxiom(lhsUri.Iri, rhsUri.Iri)));
        }

        /// <summary>
        /// Returns false unless both IRIs are declared object properties. That false result is what
        /// lets the caller fall through to SubDataPropertyOf.
        /// </summary>
        private bool SubObjectPropertyOf(Iri subj, Iri obj)
            => declarations.OWLObjectProperties.TryGetValue(subj, out IOWLObjectProperty subObjP)
            && declarations.OWLObjectProperties.TryGetValue(obj, out IOWLObjectProperty objObjP)
            && Axioms.SubObjectPropertyOfs.Add(new OWLSubObjectPropertyOfAxiom(subObjP, objObjP, NoAnnotations));

        private bool SubDataPropertyOf(Iri subj, Iri obj)
             => declarations.OWLDataProperties.TryGetValue(subj, out IOWLDataProperty subDataP)
             && declarations.OWLDataProperties.TryGetValue(obj, out IOWLDataProperty objDataP)
             && Axioms.SubDataPropertyOfs.Add(new OWLSubDataPropertyOfAxiom(subDataP, objDataP, NoAnnotations));

        private bool ObjectPropertyDomainAxiom(Iri subj, Iri obj)
            => declarations.OWLObjectProperties.TryGetValue(subj, out IOWLObjectProperty objProp)
            && declarations.OWLClasses.TryGetValue(obj, out IOWLClass domain)
            && Axioms.ObjectPropertyDomainAxioms.Add(new OWLObjectPropertyDomainAxiom(objProp, domain, NoAnnotations));

        private bool DataPropertyDomainAxiom(Iri subj, Iri obj)
            => declarations.OWLDataProperties.TryGetValue(subj, out IOWLDataProperty dataProp)
            && declarations.OWLClasses.TryGetValue(obj, out IOWLClass domain)
            && Axioms.DataPropertyDomainAxioms.Add(new OWLDataPropertyDomainAxiom(dataProp, domain, NoAnnotations));

        private bool ObjectPropertyRangeAxiom(Iri subj, Iri obj)
            => declarations.OWLObjectProperties.TryGetValue(subj, out IOWLObjectProperty objProp)
            && declarations.OWLClasses.TryGetValue(obj, out IOWLClass range)
            && Axioms.ObjectPropertyRangeAxioms.Add(new OWLObjectPropertyRangeAxiom(objProp, range, NoAnnotations));

        /// <summary>
        /// Unlike DataPropertyDomainAxiom, this looks in OWLDatatypes rather than OWLClasses,
        /// because a data property's range is a datatype.
        /// </summary>
        private bool DataPropertyRangeAxiom(Iri subj, Iri obj)
            => declarations.OWLDataProperties.TryGetValue(subj, out IOWLDataProperty dataProp)
            && declarations.OWLDatatypes.TryGetValue(obj, out IOWLDatatype range)
            && Axioms.DataPropertyRangeAxioms.Add(new OWLDataPropertyRangeAxiom(dataProp, range, NoAnnotations));
    }
}
