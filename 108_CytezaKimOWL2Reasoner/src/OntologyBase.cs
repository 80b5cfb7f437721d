/*
 * Holds an ontology's identity, declarations and axioms, and answers queries over them. Signature
 * properties and the Get…InSignature lookups read the declaration dictionaries keyed by IRI. Some
 * axiom queries delegate to the indexed collections in Axioms, such as annotation and property
 * assertions. Others scan a whole axiom collection and keep the axioms whose member Equals the
 * argument. The two subclass-axiom queries instead build a lookup on their first call and reuse it
 * on every later call.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.Parsing;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.OWL2Reasoner
{
	public abstract class OntologyBase : IOWLOntology
	{
		/// <summary>
		/// The constructor is private protected, so only derived classes in this assembly can
		/// supply the identity, declarations and axioms; none of the three is checked for null
		/// here.
		/// </summary>
		private protected OntologyBase(IOWLOntologyIdentity identity, OWLDeclarations declarations, OWLAxioms axioms)
		{
			OntologyIdentity = identity;

			Declarations = declarations;
			Axioms = axioms;
		}

		#region IHasOntologyIdentity interface implementation
		public IOWLOntologyIdentity OntologyIdentity { get; }
		#endregion

		#region IOWLObject interface implementation

		/// <summary>
		/// An ontology is never treated as the top or bottom entity, so both flags are fixed at
		/// false.
		/// </summary>
		public bool IsTopEntity => false;

		public bool IsBottomEntity => false;

		/// <summary>
		/// Anonymity is forwarded to the identity rather than stored, so it follows whatever the
		/// identity reports.
		/// </summary>
		public bool IsAnonymous => OntologyIdentity.IsAnonymous;

		public bool IsNamed => OntologyIdentity.IsNamed;
		#endregion

		#region IHasClassesInSignature interface implementation
		/// <summary>
		/// Returns the dictionary's Values, so each declared IRI contributes exactly one class.
		/// </summary>
		public IReadOnlyCollection<IOWLClass> ClassesInSignature
		{
			get { return Declarations.OWLClasses.Values; }
		}
		#endregion

		#region IHasIndividualsInSignature interface implementation
		public IEnumerable<IOWLIndividual> IndividualsInSignature
		{
			get { return Declarations.OWLNamedIndividuals.Values; }
		}
		#endregion

		#region IHasObjectPropertiesInSignature interface implementation
		public IEnumerable<IOWLObjectProperty> ObjectPropertiesInSignature
		{
			get { return Declarations.OWLObjectProperties.Values; }
		}
		#endregion

		#region IHasDataPropertiesInSignature interface implementation
		public IEnumerable<IOWLDataProperty> DataPropertiesInSignature
		{
			get { return Declarations.OWLDataProperties.Values; }
		}
		#endregion

		#region IHasAnnotationPropertiesInSignature interface implementation
		public IEnumerable<IOWLAnnotationProperty> AnnotationPropertiesInSignature
		{
			get { return Declarations.OWLAnnotationProperties.Values; }
		}
		#endregion

		#region UT methods

		/// <summary>
		/// Yields null rather than throwing when the IRI is not declared as this kind of entity;
		/// the four sibling lookups below follow the same rule.
		/// </summary>
		public IOWLNamedIndividual GetNamedIndividualInSignature(Iri iri)
		{
			return Declarations.OWLNamedIndividuals.TryGetValue(iri, out var value) ? value : null;
		}

		public IOWLClass GetClassInSignature(Iri iri)
		{
			return Declarations.OWLClasses.TryGetValue(iri, out var value) ? value : null;
		}

		public IOWLObjectProperty GetObjectPropertyInSignature(Iri iri)
		{
			return Declarations.OWLObjectProperties.TryGetValue(iri, out var value) ? value : null;
		}

		public IOWLDataProperty GetDataPropertyInSignature(Iri iri)
		{
			return Declarations.OWLDataProperties.TryGetValue(iri, out var value) ? value : null;
		}

		public IOWLAnnotationProperty GetAnnotationPropertyInSignature(Iri iri)
		{
			return Declarations.OWLAnnotationProperties.TryGetValue(iri, out var value) ? value : null;
		}

		public IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLAnnotationSubject annotationSubject)
		{
			return Axioms.AnnotationAssertions.Get(annotationSubject);
		}
		public IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(Iri iri)
		{
			return Axioms.AnnotationAssertions.Get(iri);
		}
		/// <summary>
		/// Resolves the entity to its IRI, so this overload returns the same axioms as the Iri
		/// overload for that IRI.
		/// </summary>
		public IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLEntity entity)
		{
			return Axioms.AnnotationAssertions.Get(entity.Iri);
		}
		public IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLAnnotationSubject subject, IOWLAnnotationProperty property)
		{
			return Axioms.AnnotationAssertions.Get(subject, property);
		}
		public IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(Iri subject, IOWLAnnotationProperty property)
		{
			return Axioms.AnnotationAssertions.Get(subject, property);
		}
		public IEnumerable<IOWLAnnotationAssertionAxiom> AnnotationAssertionAxioms(IOWLEntity subject, IOWLAnnotationProperty property)
		{
			return Axioms.AnnotationAssertions.Get(subject.Iri, property);
		}
		/// <summary>
		/// Scans every class assertion and keeps those whose expression Equals the argument, so the
		/// cost grows with the number of assertions.
		/// </summary>
		public IEnumerable<IOWLClassAssertionAxiom> ClassAssertionAxioms(IOWLClassExpression classExpression)
		{
			return Axioms.ClassAssertions.Where(classAssertionAxiom => classAssertionAxiom.ClassExpression.Equals(classExpression));
		}
		public IEnumerable<IOWLClassAssertionAxiom> ClassAssertionAxioms(IOWLIndividual individual)
		{
			return Axioms.ClassAssertions.Where(classAssertionAxiom => classAssertionAxiom.Individual.Equals(individual));
		}
		public IEnumerable<IOWLObjectPropertyAssertionAxiom> ObjectPropertyAssertionAxioms(IOWLIndividual individual)
		{
			return Axioms.ObjectPropertyAssertions.Get(individual);
		}
		public IEnumerable<IOWLObjectPropertyAssertionAxiom> ObjectPropertyAssertionAxioms(IOWLIndividual individual, IOWLObjectProperty objectProperty)
		{
			return Axioms.ObjectPropertyAssertions.Get(individual, objectProperty);
		}
		/// <summary>
		/// The IRI is first resolved through the declared object properties. An undeclared IRI
		/// yields an empty sequence, not null and not an exception.
		/// </summary>
		public IEnumerable<IOWLObjectPropertyAssertionAxiom> ObjectPropertyAssertionAxioms(IOWLIndividual individual, Iri objectPropertyIri)
		{
			IOWLObjectProperty objectProperty = GetObjectPropertyInSignature(objectPropertyIri);
			return objectProperty != null ? ObjectPropertyAssertionAxioms(individual, objectProperty) : Enumerable.Empty<IOWLObjectPropertyAssertionAxiom>();
		}
		public IEnumerable<IOWLDataPropertyAssertionAxiom> DataPropertyAssertionAxioms(IOWLIndividual individual)
		{
			return Axioms.DataPropertyAssertions.Get(individual);
		}

		public IEnumerable<IOWLDataPropertyAssertionAxiom> DataPropertyAssertionAxioms(IOWLIndividual individual, IOWLDataProperty dataProperty)
		{
			return Axioms.DataPropertyAssertions.Get(individual, dataProperty);
		}
		/// <summary>
		/// Same rule as the object-property overload: an undeclared data property IRI gives an
		/// empty sequence.
		/// </summary>
		public IEnumerable<IOWLDataPropertyAssertionAxiom> DataPropertyAssertionAxioms(IOWLIndividual individual, Iri dataPropertyIri)
		{
			IOWLDataProperty dataProperty = GetDataPropertyInSignature(dataPropertyIri);
			return dataProperty != null ? DataPropertyAssertionAxioms(individual, dataProperty) : Enumerable.Empty<IOWLDataPropertyAssertionAxiom>();
		}
		/// <summary>
		/// The four sub-property queries each filter the full SubObjectPropertyOfs or
		/// SubDataPropertyOfs collection with Equals on one side of the axiom.
		/// </summary>
		public IEnumerable<IOWLSubObjectPropertyOfAxiom> SubObjectPropertyAxiomsForSuperProperty(IOWLObjectProperty superProperty)
		{
			return Axioms.SubObjectPropertyOfs.Where(subObjectPropertyOfAxiom => subObjectPropertyOfAxiom.SuperProperty.Equals(superProperty));
		}
		public IEnumerable<IOWLSubObjectPropertyOfAxiom> SubObjectPropertyAxiomsForSubProperty(IOWLObjectProperty subProperty)
		{
			return Axioms.SubObjectPropertyOfs.Where(subObjectPropertyOfAxiom => subObjectPropertyOfAxiom.SubProperty.Equals(subProperty));
		}
		public IEnumerable<IOWLSubDataPropertyOfAxiom> SubDataPropertyAxiomsForSuperProperty(IOWLDataProperty superProperty)
		{
			return Axioms.SubDataPropertyOfs.Where(subDataPropertyOfAxiom => subDataPropertyOfAxiom.SuperProperty.Equals(superProperty));
		}
		public IEnumerable<IOWLSubDataPropertyOfAxiom> SubDataPropertyAxiomsForSubProperty(IOWLDataProperty subProperty)
		{
			return Axioms.SubDataPropertyOfs.Where(subDataPropertyOfAxiom => subDataPropertyOfAxiom.SubProperty.Equals(subProperty));
		}
		/// <summary>
		/// Axioms are keyed by SubClass only when it is a named class. For example, SubClassOf(:A
		/// :B) and SubClassOf(:A ObjectIntersectionOf(:B :C)) both group under :A. An axiom with an
		/// anonymous subclass gets a null key, so it is never returned for a named class.
		/// </summary>
		private ILookup<IOWLClass, IOWLSubClassOfAxiom> subClassAxiomsBySubClass;
		public IEnumerable<IOWLSubClassOfAxiom> SubClassAxiomsForSubClass(IOWLClass subClass)
		{
			// The lookup is built once from SubClassOfs as they stand at the first call. Later
			// calls reuse it, and an ILookup indexer returns an empty sequence for a class with no
			// axioms.
			subClassAxiomsBySubClass
				??= Axioms.SubClassOfs.ToLookup(subClassOfAxiom => subClassOfAxiom.SubClass as IOWLClass);
			return subClassAxiomsBySubClass[subClass];
		}
		/// <summary>
		/// Keyed only by a named superclass. An axiom whose superclass is an intersection is
		/// therefore not found under any of that intersection's operands.
		/// </summary>
		private ILookup<IOWLClass, IOWLSubClassOfAxiom> subClassAxiomsBySuperClass;
		public IEnumerable<IOWLSubClassOfAxiom> SubClassAxiomsForSuperClass(IOWLClass superClass)
		{
			subClassAxiomsBySuperClass
				??= Axioms.SubClassOfs.ToLookup(subClassOfAxiom => subClassOfAxiom.SuperClass as IOWLClass);
			return subClassAxiomsBySuperClass[superClass];
		}

		/// <summary>
		/// These raw collections let ExplicitClassHierarchyProvider build its own
		/// superclass-to-subclass map, including classes nested in intersections.
		/// </summary>
		public IReadOnlyCollection<IOWLSubClassOfAxiom> SubClassOfAxioms => Axioms.SubClassOfs;

		public IReadOnlyCollection<IOWLEquivalentClassesAxiom> AllEquivalentClassesAxioms => Axioms.EquivalentClasses;

        /// <summary>
        /// Keeps an axiom if any of its expressions Equals the argument. Querying :A returns
        /// EquivalentClasses(:A :B), whose expressions still include :A itself.
        /// </summary>
        public IEnumerable<IOWLEquivalentClassesAxiom> EquivalentClassesAxioms(IOWLClassExpression classExpression)
		{
			return Axioms.EquivalentClasses.Where(
                equivalentClassesAxiomPrd =>
                    equivalentClassesAxiomPrd.ClassExpressions.Any(
                        classExpressionPrd => classExpressionPrd.Equals(classExpression)));
		}

		public IReadOnlyCollection<IOWLObjectPropertyDomainAxiom> ObjectPropertyDomainAxioms => Axioms.ObjectPropertyDomainAxioms;

		public IReadOnlyCollection<IOWLObjectPropertyRangeAxiom> ObjectPropertyRangeAxioms => Axioms.ObjectPropertyRangeAxioms;

		public IReadOnlyCollection<IOWLSubObjectPropertyOfAxiom> SubObjectPropertyOfAxioms => Axioms.SubObjectPropertyOfs;

		public IReadOnlyCollection<IOWLDataPropertyDomainAxiom> DataPropertyDomainAxioms => Axioms.DataPropertyDomainAxioms;

		public IReadOnlyCollection<IOWLDataPropertyRangeAxiom> DataPropertyRangeAxioms => Axioms.DataPropertyRangeAxioms;

		public IReadOnlyCollection<IOWLSubDataPropertyOfAxiom> SubDataPropertyOfAxioms => Axioms.SubDataPropertyOfs;

        /// <summary>
        /// The domain and range queries filter linearly by Equals on the property expression, so an
        /// axiom stated on a different but equivalent expression is not matched.
        /// </summary>
        public IEnumerable<IOWLObjectPropertyDomainAxiom> ObjectPropertyDomainAxiomsForProperty(IOWLObjectPropertyExpression objectProperty)
		{
			return ObjectPropertyDomainAxioms.Where(objectPropertyDomainAxiom => objectPropertyDomainAxiom.Property.Equals(objectProperty));
		}
		public IEnumerable<IOWLObjectPropertyRangeAxiom> ObjectPropertyRangeAxiomsForProperty(IOWLObjectPropertyExpression objectProperty)
		{
			return ObjectPropertyRangeAxioms.Where(objectPropertyRangeAxiom => objectPropertyRangeAxiom.Property.Equals(objectProperty));
		}
		public IEnumerable<IOWLDataPropertyDomainAxiom> DataPropertyDomainAxiomsForProperty(IOWLDataPropertyExpression dataProperty)
		{
			return DataPropertyDomainAxioms.Where(dataPropertyDomainAxiom => dataPropertyDomainAxiom.Property.Equals(dataProperty));
		}
		public IEnumerable<IOWLDataPropertyRangeAxiom> DataPropertyRangeAxiomsForProperty(IOWLDataPropertyExpression dataProperty)
		{
			return DataPropertyRangeAxioms.Where(dataPropertyRangeAxiom => dataPropertyRangeAxiom.Property.Equals(dataProperty));
		}
		/// <summary>
		/// Both are assigned only in the constructor and are visible just to derived classes in
		/// this assembly.
		/// </summary>
		private protected OWLDeclarations Declarations { get; }
		private protected OWLAxioms Axioms { get; }
		#endregion
	}
}
