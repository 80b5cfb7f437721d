/*
 * Answers class, object property, data property, individual and datatype queries over one
 * ontology. The constructor builds a hierarchy helper each for classes, object properties and data
 * properties. The sub-, super- and equivalent queries narrow their argument to a named entity
 * before delegating to the matching helper, and throw NotImplementedException otherwise. Instance
 * and type queries join the ontology's class assertion axioms with the class hierarchy, while
 * datatype subtyping is decided from CLR runtime types alone.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class BasicKimLibReasoner : IOWLReasoner, IOWLClassReasoner, IOWLObjectPropertyReasoner,
            IOWLDataPropertyReasoner, IOWLIndividualReasoner, IOWLDatatypeReasoner
    {
        private readonly IOWLOntology ontology;

        /// <summary>
        /// Built once from the ontology in the constructor; the instance and type queries reach it
        /// through GetSubClasses and GetSuperClasses.
        /// </summary>
        private readonly ClassHierarchyInfo classHierarchy;
        private readonly ObjectPropertyHierarchyInfo objectPropertyHierarchy;
        private readonly DataPropertyHierarchyInfo dataPropertyHierarchy;

        public BasicKimLibReasoner(IOWLOntology ontology)
        {
            this.ontology = ontology;
            this.classHierarchy = new ClassHierarchyInfo(ontology);
            this.objectPropertyHierarchy = new ObjectPropertyHierarchyInfo(ontology);
            this.dataPropertyHierarchy = new DataPropertyHierarchyInfo(ontology);
        }

        public string ReasonerName => nameof(BasicKimLibReasoner);

        public IEnumerable<IOWLClass> GetSubClasses(IOWLClassExpression ce, bool direct = false)
        {
            // Accepts only the concrete OWLClass type; any other expression, or null, makes the
            // cast yield null and the call throw NotImplementedException.
            var entity = ce as OWLClass ?? throw new NotImplementedException("We only support entities for now.");

            return classHierarchy.GetChildren(entity, direct);
        }

        public IEnumerable<IOWLClass> GetSuperClasses(IOWLClassExpression ce, bool direct = false)
        {
            var entity = ce as IOWLClass ?? throw new NotImplementedException("We only support entities for now.");

            return classHierarchy.GetParents(entity, direct);
        }

        public IEnumerable<IOWLClass> GetEquivalentClasses(IOWLClassExpression ce)
        {
            IOWLClass entity = ce as IOWLClass ?? throw new NotImplementedException("We only support entities for now.");

            return classHierarchy.GetEquivalents(entity);
        }

        public IEnumerable<IOWLNamedIndividual> GetInstances(IOWLClassExpression classExpression, bool direct = false)
        {
            IEnumerable<IOWLClassExpression> c = Enumerable.Repeat(classExpression, 1);
            // With direct set, only the class itself is searched and no subclass lookup runs;
            // otherwise every subclass is searched too, and that lookup throws at once for an
            // expression that is not an OWLClass.
            IEnumerable<IOWLClassExpression> children = direct ? Enumerable.Empty<IOWLClassExpression>() : GetSubClasses(classExpression, false);

            // Example: with B a subclass of A, x asserted of A and of B, and y of B, the
            // non-direct query for A yields x and y once each; anonymous individuals are dropped.
            return c.Concat(children).SelectMany(ce => ontology.ClassAssertionAxioms(ce).Select(caa => caa.Individual).OfType<IOWLNamedIndividual>()).Distinct();
        }
        public IEnumerable<IOWLObjectProperty> GetSubObjectProperties(IOWLObjectPropertyExpression pe, bool direct = false)
        {
            var entity = pe as IOWLObjectProperty ?? throw new NotImplementedException("We only support entities for now.");

            return objectPropertyHierarchy.GetChildren(entity, direct);
        }

        public IEnumerable<IOWLObjectProperty> GetSuperObjectProperties(IOWLObjectPropertyExpression pe, bool direct = false)
        {
            var entity = pe as IOWLObjectProperty ?? throw new NotImplementedException("We only support entities for now.");

            return objectPropertyHierarchy.GetParents(entity, direct);
        }

        public IEnumerable<IOWLClass> GetTypesForNamedIndividual(IOWLNamedIndividual individual, bool direct = false)
        {
            // Anonymous class expressions in the assertions are dropped, leaving only named
            // classes.
            var d = ontology.ClassAssertionAxioms(individual).Select(caa => caa.ClassExpression).OfType<IOWLClass>();

            if (direct) return d;

            // Materialized so the assertion query runs once though the result is read twice below;
            // duplicates are removed only on this non-direct path.
            var owlClasses = d.ToArray();
            return owlClasses.Concat(owlClasses.SelectMany(owlClass => GetSuperClasses(owlClass))).Distinct();
        }

        public override string ToString()
        {
            return $"{ReasonerName} for {ontology.OntologyIdentity.OntologyIRI ?? new Common.Rfc3987.Iri("anonymous://ontology")}";
        }

        public bool IsSubtype(IOWLDatatype subType, IOWLDatatype superType)
        {
            // True when subType's runtime type equals or derives from superType's runtime type, so
            // ontology axioms play no part; a null subType gives false.
            return superType.GetType().IsInstanceOfType(subType);
        }

        public IEnumerable<IOWLDataProperty> GetSubDataProperties(IOWLDataPropertyExpression pe, bool direct = false)
        {
            var entity = pe as IOWLDataProperty ?? throw new NotImplementedException("We only support entities for now.");

            return dataPropertyHierarchy.GetChildren(entity, direct);
        }

        public IEnumerable<IOWLDataProperty> GetSuperDataProperties(IOWLDataPropertyExpression pe, bool direct = false)
        {
            var entity = pe as IOWLDataProperty ?? throw new NotImplementedException("We only support entities for now.");

            return dataPropertyHierarchy.GetParents(entity, direct);
        }
    }
}
