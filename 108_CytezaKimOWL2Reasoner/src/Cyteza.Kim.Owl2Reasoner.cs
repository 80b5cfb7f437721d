/*
 * Defines the OWL 2 model objects used by the reasoner: entities identified by an Iri, data and
 * object class expressions, cardinality and value restrictions, and axioms that carry annotations.
 * Constructors store their arguments, and the types expose them through get-only properties; some
 * constructors also reject null or too few operands. Literals, named individuals and anonymous
 * individuals each provide three Accept overloads. Only the overload that matches the object's own
 * kind calls its callback, so a caller can pass one callback per kind and only the matching one
 * runs. Datatypes compare and hash by Iri, so equal IRIs give interchangeable keys.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;
using Cyteza.Kim.OWL2Reasoner.Vocab;
namespace Cyteza.Kim.OWL2Reasoner
{
    /// <summary>
    /// Restricts a data property to at most Cardinality values drawn from the Filler data range;
    /// the base class stores all three, and uint rules out negative counts.
    /// </summary>
    internal class OWLDataMaxCardinality : OWLDataCardinalityRestriction, IOWLDataMaxCardinality
    {
        public OWLDataMaxCardinality(IOWLDataPropertyExpression property, uint cardinality, IOWLDataRange filler) : base(property, cardinality, filler)
        {
        }

        public override string ToString()
        {
            // Relies on each part's own ToString, e.g. "OWLDataMaxCardinality OWLDataProperty
            // <iri> 2 <filler>".
            return $"{nameof(OWLDataMaxCardinality)} {PropertyExpression} {Cardinality} {Filler}";
        }
    }
    /// <summary>
    /// Lower-bound counterpart of OWLDataMaxCardinality, with the same storage in the shared base.
    /// </summary>
    internal class OWLDataMinCardinality : OWLDataCardinalityRestriction, IOWLDataMinCardinality
    {
        public OWLDataMinCardinality(IOWLDataPropertyExpression property, uint cardinality, IOWLDataRange filler) :
            base(property, cardinality, filler)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLDataMinCardinality)} {PropertyExpression} {Cardinality} {Filler}";
        }
    }
    /// <summary>
    /// Stores the literal enumeration as given: unlike the n-ary boolean expressions, neither null
    /// nor an empty collection is rejected here.
    /// </summary>
    internal class OWLDataOneOf : OWLAnonymousClassExpression, IOWLDataOneOf
    {
        public OWLDataOneOf(IReadOnlyCollection<IOWLLiteral> operands)
        {
            Operands = operands;
        }

        public IReadOnlyCollection<IOWLLiteral> Operands { get; }
    }
    /// <summary>
    /// A data property entity whose identity is only its Iri, held by OWLEntity.
    /// </summary>
    internal class OWLDataProperty : OWLEntity, IOWLDataProperty
    {
        public OWLDataProperty(Iri iri) : base(iri)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLDataProperty)} {Iri}";
        }
    }

    /// <summary>
    /// Asserts that an individual has a literal value for a data property; the generic base fixes
    /// the object type to IOWLLiteral.
    /// </summary>
    internal class OWLDataPropertyAssertionAxiom : OWLIndividualRelationshipAxiom<IOWLDataPropertyExpression, IOWLLiteral>, IOWLDataPropertyAssertionAxiom
    {
        public OWLDataPropertyAssertionAxiom(IOWLIndividual subject, IOWLDataPropertyExpression property, IOWLLiteral @object, IEnumerable<IOWLAnnotation> annotations) :
            base(subject, property, @object, annotations)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLDataPropertyAssertionAxiom)}: {Subject} {Property} {Object} {Annotations}";
        }
    }

    /// <summary>
    /// Domain axiom for a data property, whose domain is a class expression.
    /// </summary>
    internal class OWLDataPropertyDomainAxiom : OWLPropertyDomainAxiom<IOWLDataPropertyExpression>,
        IOWLDataPropertyDomainAxiom
    {
        public OWLDataPropertyDomainAxiom(IOWLDataPropertyExpression property, IOWLClassExpression domain, ICollection<IOWLAnnotation> annotations) : base(property,
            domain, annotations)
        {
        }
    }

    /// <summary>
    /// Range axiom for a data property, whose range is a data range rather than a class expression.
    /// </summary>
    internal class OWLDataPropertyRangeAxiom : OWLPropertyRangeAxiom<IOWLDataPropertyExpression, IOWLDataRange>,
        IOWLDataPropertyRangeAxiom
    {
        public OWLDataPropertyRangeAxiom(IOWLDataPropertyExpression property, IOWLDataRange range, ICollection<IOWLAnnotation> annotations) : base(property, range,
            annotations)
        {
        }
    }
    /// <summary>
    /// A datatype entity that, unlike the other entities shown here, overrides equality so
    /// datatypes built separately from the same Iri are treated as equal.
    /// </summary>
    internal class OWLDatatype : OWLEntity, IOWLDatatype
    {
        public OWLDatatype(Iri iri) : base(iri)
        {
        }

        /// <summary>
        /// Typed equality: a null argument gives false, otherwise the two Iri values are compared
        /// with ==.
        /// </summary>
        public bool Equals(IOWLDatatype other)
        {
            return other != null && Iri == other.Iri;
        }

        public virtual void Accept(IDatatypeVisitor visitor)
        {
            throw new NotImplementedException($"Parsing OWL XSD Types of Data type {this.GetType()} is not currently supported yet!");
        }

        public override string ToString()
        {
            return $"{nameof(OWLDatatype)} {Iri}";
        }

        /// <summary>
        /// Only another OWLDatatype can match, and only by Iri.Equals; any other object type, or
        /// null, returns false.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other is OWLDatatype owlDatatype)
            {
                return owlDatatype.Iri.Equals(Iri);
            }

            return false;
        }

        /// <summary>
        /// Hashes the Iri alone, matching Equals(object) so equal datatypes land in the same hash
        /// bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return Iri.GetHashCode();
        }
    }
    /// <summary>
    /// Base for named entities: the Iri is assigned once in the constructor and cannot change
    /// afterwards.
    /// </summary>
    internal abstract class OWLEntity : OWLObject, IOWLEntity
    {
        protected OWLEntity(Iri iri)
        {
            Iri = iri;
        }

        public Iri Iri { get; }
    }
    /// <summary>
    /// Equivalent-classes axiom; operand validation is inherited from OWLNaryClassAxiom, so at
    /// least one class expression is required.
    /// </summary>
    internal class OWLEquivalentClassesAxiom : OWLNaryClassAxiom, IOWLEquivalentClassesAxiom
    {
        public OWLEquivalentClassesAxiom(IReadOnlyCollection<IOWLClassExpression> operands, IEnumerable<IOWLAnnotation> annotations) : base(operands, annotations)
        {
        }
    }
    /// <summary>
    /// Base individual type: it keeps OWLObject's IsAnonymous of true, and among the Accept
    /// overloads only the IOWLIndividual one invokes its callback.
    /// </summary>
    internal abstract class OWLIndividual : OWLObject, IOWLIndividual
    {
        public void Accept(Action<Iri> visitor)
        {
        }

        public void Accept(Action<IOWLIndividual> visitor)
        {
            // Passes the individual itself, so callers get the object rather than an Iri.
            visitor(this);
        }

        public void Accept(Action<IOWLLiteral> visitor)
        {
        }
        protected OWLIndividual()
        {
        }
    }

    internal abstract class OWLIndividualAxiom : OWLLogicalAxiom, IOWLIndividualAxiom
    {
        protected OWLIndividualAxiom(IEnumerable<IOWLAnnotation> annotations) : base(annotations)
        {
        }
    }

    /// <summary>
    /// Generic subject–property–object assertion; the constraints tie the property to a
    /// property-expression type and the object to something that can be an assertion target.
    /// </summary>
    internal class OWLIndividualRelationshipAxiom<TExpression, TObject> : OWLLogicalAxiom, IOWLPropertyAssertionAxiom<TExpression, TObject>
        where TExpression : IOWLPropertyExpression
        where TObject : IOWLPropertyAssertionObject
    {
        public OWLIndividualRelationshipAxiom(IOWLIndividual subject, TExpression property, TObject @object, IEnumerable<IOWLAnnotation> annotations) : base(annotations)
        {
            Subject = subject;
            Property = property;
            Object = @object;
        }

        public IOWLIndividual Subject { get; }
        public TExpression Property { get; }
        public TObject Object { get; }
    }

    /// <summary>
    /// A literal value with an optional language tag and a datatype.
    /// </summary>
    internal class OWLLiteral : OWLObject, IOWLLiteral
    {
        public OWLLiteral(string literal, string languageTag, IOWLDatatype datatype)
        {
            // A null lexical value throws, a null tag becomes the empty string, and a null
            // datatype falls back to the RDFSLiteral vocabulary datatype, so none of the three
            // properties is null after construction.
            Value = literal ?? throw new ArgumentNullException(nameof(literal));
            LanguageTag = languageTag ?? String.Empty;
            Datatype = datatype ?? DatatypeFactory.CreateDatatype(Vocab.OWLDatatype.RDFSLiteral);
        }

        public string Value { get; }

        public string LanguageTag { get; }

        public IOWLDatatype Datatype { get; }

        public override string ToString()

        {
            // Leaves out the datatype, so literals differing only in datatype print the same; with
            // an empty tag, value "42" prints "OWLLiteral 42 " with a trailing space.
            return "OWLLiteral " + Value + " " + LanguageTag;
        }

        public void Accept(Action<Iri> visitor)
        {
        }

        public void Accept(Action<IOWLIndividual> visitor)
        {
        }

        /// <summary>
        /// The only Accept overload on a literal that calls back; the Iri and individual overloads
        /// above do nothing.
        /// </summary>
        public void Accept(Action<IOWLLiteral> visitor)
        {
            visitor(this);
        }
    }
    internal abstract class OWLLogicalAxiom : OWLAxiom, IOWLLogicalAxiom
    {
        protected OWLLogicalAxiom(IEnumerable<IOWLAnnotation> annotations) : base(annotations)
        {
        }
    }
    /// <summary>
    /// A named individual: it overrides the anonymity flags and reports its Iri through Accept.
    /// </summary>
    internal class OWLNamedIndividual : OWLEntity, IOWLNamedIndividual
    {
        public OWLNamedIndividual(Iri iri) : base(iri)
        {
        }

        /// <summary>
        /// Overrides both flags explicitly, although IsNamed would already follow from IsAnonymous
        /// in OWLObject.
        /// </summary>
        public override bool IsAnonymous => false;

        public override bool IsNamed => true;

        /// <summary>
        /// Passes the Iri, not the object, to the callback.
        /// </summary>
        public void Accept(Action<Iri> visitor)
        {
            visitor(Iri);
        }

        /// <summary>
        /// Unlike OWLIndividual, a named individual does not invoke an IOWLIndividual callback, so
        /// a caller must use the Iri overload to reach it.
        /// </summary>
        public void Accept(Action<IOWLIndividual> visitor)
        {
        }

        public void Accept(Action<IOWLLiteral> visitor)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLNamedIndividual)} {Iri}";
        }
    }
    /// <summary>
    /// Shared base for n-ary boolean class expressions, holding the operand collection and a common
    /// multi-line text form.
    /// </summary>
    internal abstract class OWLNaryBooleanClassExpression : OWLAnonymousClassExpression, IOWLNaryBooleanClassExpression
    {
        protected OWLNaryBooleanClassExpression(IReadOnlyCollection<IOWLClassExpression> operands)
        {
            // Rejects null or empty operands; a single operand passes here, and subclasses such as
            // OWLObjectIntersectionOf demand more.
            if (operands == null || !operands.Any())
            {
                throw new ArgumentException("An n-ary boolean class expression must comprise at least one operand.", nameof(operands));
            }

            Operands = operands;
        }

        public IReadOnlyCollection<IOWLClassExpression> Operands { get; }

        /// <summary>
        /// Builds a header line naming the expression, then one tab-indented line per operand; for
        /// operands A and B this gives "OWLObjectIntersectionOf", "\tA", "\tB", each ending in
        /// Environment.NewLine.
        /// </summary>
        protected string ToString(string implementation)
        {
            var text = new StringBuilder();
            text.AppendLine(implementation);

            // Aggregate seeds with the builder holding the header, appends each operand in
            // enumeration order, and turns the builder into the string only at the end.
            return Operands.Aggregate(
                text,
                (sb, ce) => 
                    sb.AppendLine("\t" + ce.ToString()),
                sb => sb.ToString());
        }
    }
    /// <summary>
    /// Base for class axioms over several class expressions, such as equivalent classes.
    /// </summary>
    internal abstract class OWLNaryClassAxiom : OWLClassAxiom, IOWLNaryClassAxiom {
        protected OWLNaryClassAxiom(IReadOnlyCollection<IOWLClassExpression> operands, IEnumerable<IOWLAnnotation> annotations) : base(annotations)
        {
            // A null or empty collection throws; duplicates are not filtered.
            if (operands == null || !operands.Any())
            {
                throw new ArgumentException("An n-ary class axiom must have at least one class expression.", nameof(operands));
            }

            Operands = operands;
        }

        public IReadOnlyCollection<IOWLClassExpression> Operands { get; }
        /// <summary>
        /// Another name for Operands, returning the same collection instance.
        /// </summary>
        public IReadOnlyCollection<IOWLClassExpression> ClassExpressions
        {
            get
            {
                return Operands;
            }
        }

        /// <summary>
        /// Uses LINQ Contains, so a match depends on each expression's Equals; of the types shown,
        /// only OWLDatatype overrides it, so the rest match by reference.
        /// </summary>
        public bool Contains(IOWLClassExpression owlClassExpression)
        {
            return ClassExpressions.Contains(owlClassExpression);
        }
    }
    /// <summary>
    /// Root of the model: objects are anonymous by default and are neither top nor bottom entities
    /// unless a subclass overrides these flags.
    /// </summary>
    internal abstract class OWLObject : IOWLObject
    {
        public IReadOnlyCollection<IOWLClass> ClassesInSignature
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IOWLIndividual> IndividualsInSignature
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public IEnumerable<IOWLObjectProperty> ObjectPropertiesInSignature
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool IsAnonymous => true;

        /// <summary>
        /// Derived from IsAnonymous, so a subclass that overrides only IsAnonymous changes both
        /// flags.
        /// </summary>
        public virtual bool IsNamed => !IsAnonymous;

        public virtual bool IsTopEntity => false;

        public virtual bool IsBottomEntity => false;

        public IOWLClass GetClassInSignature(Iri iri)
        {
            throw new NotImplementedException();
        }

        public IOWLObjectProperty GetObjectPropertyInSignature(Iri iri)
        {
            throw new NotImplementedException();
        }

        public IOWLNamedIndividual GetNamedIndividualInSignature(Iri iri)
        {
            throw new NotImplementedException();
        }
        protected OWLObject()
        {
        }
    }
    /// <summary>
    /// Keeps the object property here instead of in the base, which takes only the cardinality and
    /// the class-expression filler.
    /// </summary>
    internal abstract class OWLObjectCardinalityRestriction : OWLCardinalityRestriction<IOWLClassExpression>,
        IOWLObjectCardinalityRestriction
    {
        protected OWLObjectCardinalityRestriction(IOWLObjectPropertyExpression property, uint cardinality, IOWLClassExpression filler) : base(cardinality,
            filler)
        {
            ObjectProperty = property;
        }

        /// <summary>
        /// Exposes the stored object property through the general property-expression type the base
        /// declares.
        /// </summary>
        public override IOWLPropertyExpression PropertyExpression => ObjectProperty;

        public IOWLObjectPropertyExpression ObjectProperty { get; }
    }

    /// <summary>
    /// Exact-count object restriction; storage comes from OWLObjectCardinalityRestriction.
    /// </summary>
    internal class OWLObjectExactCardinality : OWLObjectCardinalityRestriction, IOWLObjectExactCardinality
    {
        public OWLObjectExactCardinality(IOWLObjectPropertyExpression property, uint cardinality, IOWLClassExpression filler) : base(property, cardinality, filler)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLObjectExactCardinality)} {PropertyExpression} {Cardinality} {Filler}";
        }
    }
    internal class OWLObjectHasValue : OWLValueRestriction<IOWLIndividual>, IOWLObjectHasValue
    {
        public OWLObjectHasValue(IOWLObjectPropertyExpression property, IOWLIndividual value) : base(value)
        {
            // Throws on a null property; the base receives the individual value.
            ObjectProperty = property ?? throw new ArgumentNullException(nameof(property));
        }

        public override IOWLPropertyExpression PropertyExpression => ObjectProperty;

        public IOWLObjectPropertyExpression ObjectProperty { get; }

        public override string ToString()
        {
            return $"{nameof(OWLObjectHasValue)} {PropertyExpression} {Value}";
        }
    }

    internal class OWLObjectIntersectionOf : OWLNaryBooleanClassExpression, IOWLObjectIntersectionOf
    {
        /// <summary>
        /// Validate runs before the base constructor, so fewer than two operands fail with the
        /// intersection message rather than the base's one-operand rule.
        /// </summary>
        public OWLObjectIntersectionOf(IReadOnlyCollection<IOWLClassExpression> operands) : base(Validate(operands))
        {
        }

        public override string ToString()
        {
            return ToString(nameof(OWLObjectIntersectionOf));
        }

        private static IReadOnlyCollection<IOWLClassExpression> Validate(IReadOnlyCollection<IOWLClassExpression> operands)
        {
            // A null collection fails here on Count, before the base's null check is reached.
            if (operands.Count < 2)
            {
                throw new ArgumentException("An intersection must have at least two constituents.", nameof(operands));
            }

            return operands;
        }
    }

    /// <summary>
    /// Upper-bound object restriction, built like OWLObjectExactCardinality.
    /// </summary>
    internal class OWLObjectMaxCardinality : OWLObjectCardinalityRestriction, IOWLObjectMaxCardinality
    {
        public OWLObjectMaxCardinality(IOWLObjectPropertyExpression property, uint cardinality, IOWLClassExpression filler) : base(property, cardinality, filler)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLObjectMaxCardinality)} {PropertyExpression} {Cardinality} {Filler}";
        }
    }

    /// <summary>
    /// Lower-bound object restriction, built like OWLObjectExactCardinality.
    /// </summary>
    internal class OWLObjectMinCardinality : OWLObjectCardinalityRestriction, IOWLObjectMinCardinality
    {
        public OWLObjectMinCardinality(IOWLObjectPropertyExpression property, uint cardinality, IOWLClassExpression filler) : base(property, cardinality, filler)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLObjectMinCardinality)} {PropertyExpression} {Cardinality} {Filler}";
        }
    }

    /// <summary>
    /// An enumeration of named individuals, stored as given without null or emptiness checks.
    /// </summary>
    internal class OWLObjectOneOf : OWLAnonymousClassExpression, IOWLOneOfClassExpression, IOWLObjectOneOf
    {
        public OWLObjectOneOf(IReadOnlyCollection<IOWLNamedIndividual> operands)
        {
            Operands = operands;
        }

        public IReadOnlyCollection<IOWLNamedIndividual> Operands { get; }
    }
    /// <summary>
    /// An object property entity whose identity is only its Iri.
    /// </summary>
    internal class OWLObjectProperty : OWLEntity, IOWLObjectProperty
    {
        public OWLObjectProperty(Iri iri) : base(iri)
        {
        }

        public override string ToString()
        {
            return $"{nameof(OWLObjectProperty)} {Iri}";
        }
    }
    /// <summary>
    /// Asserts a relation between two individuals, fixing the generic object type to
    /// IOWLIndividual.
    /// </summary>
    internal class OWLObjectPropertyAssertionAxiom : OWLIndividualRelationshipAxiom<IOWLObjectPropertyExpression, IOWLIndividual>
        , IOWLObjectPropertyAssertionAxiom
    {
        public OWLObjectPropertyAssertionAxiom(IOWLIndividual subject, IOWLObjectPropertyExpression property, IOWLIndividual @object, IEnumerable<IOWLAnnotation> annotations) :
            base(subject, property, @object, annotations)
        {
        }
    }

    /// <summary>
    /// Domain axiom for an object property; storage comes from the generic domain base.
    /// </summary>
    internal class OWLObjectPropertyDomainAxiom : OWLPropertyDomainAxiom<IOWLObjectPropertyExpression>,
        IOWLObjectPropertyDomainAxiom
    {
        public OWLObjectPropertyDomainAxiom(IOWLObjectPropertyExpression property, IOWLClassExpression domain, ICollection<IOWLAnnotation> annotations) : base(property,
            domain, annotations)
        {
        }
    }

    /// <summary>
    /// Range axiom for an object property, with a class expression as its range.
    /// </summary>
    internal class OWLObjectPropertyRangeAxiom : OWLPropertyRangeAxiom<IOWLObjectPropertyExpression, IOWLClassExpression>,
        IOWLObjectPropertyRangeAxiom
    {
        public OWLObjectPropertyRangeAxiom(IOWLObjectPropertyExpression property, IOWLClassExpression range, ICollection<IOWLAnnotation> annotations) : base(property, range,
            annotations)
        {
        }
    }
}
