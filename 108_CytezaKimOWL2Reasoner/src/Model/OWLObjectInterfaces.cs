/*
 * The OWL 2 object model that the entity, expression and axiom classes of this library implement:
 * entities, property expressions, individuals, literals and annotation values, class expressions
 * and restrictions.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLPrimitive : IOWLObject
    {
    }

    public interface IOWLPropertyRange : IOWLObject
    {
    }

    public interface IOWLDataRange : IOWLPropertyRange
    {
    }

    public interface IOWLClass : IOWLClassExpression, IOWLEntity
    {
    }

    public interface IOWLPropertyExpression : IOWLObject
    {
    }

    public interface IOWLObjectPropertyExpression : IOWLPropertyExpression
    {
    }

    public interface IOWLDataPropertyExpression : IOWLPropertyExpression
    {
    }

    /// <summary>A named object or data property.</summary>
    public interface IOWLProperty : IOWLPropertyExpression, IOWLEntity
    {
    }

    public interface IOWLObjectProperty : IOWLObjectPropertyExpression, IOWLProperty
    {
    }

    public interface IOWLDataProperty : IOWLDataPropertyExpression, IOWLProperty
    {
    }

    public interface IOWLAnnotationProperty : IOWLEntity
    {
    }

    /// <summary>What a property assertion can point at: an individual or a literal.</summary>
    public interface IOWLPropertyAssertionObject : IOWLObject, IAcceptsIriVisitor, IAcceptsIndividualVisitor, IAcceptsLiteralVisitor
    {
    }

    public interface IOWLIndividual : IOWLPropertyAssertionObject
    {
    }

    public interface IOWLNamedIndividual : IOWLIndividual, IOWLEntity
    {
    }

    public interface IOWLAnnotationObject : IOWLObject
    {
    }

    public interface IOWLAnnotationSubject : IOWLAnnotationObject, IAcceptsIriVisitor
    {
    }

    public interface IOWLAnnotationValue : IOWLAnnotationObject, IAcceptsIriVisitor, IAcceptsIndividualVisitor, IAcceptsLiteralVisitor
    {
    }

    public interface IHasAnnotationValue
    {
        IOWLAnnotationValue AnnotationValue { get; }
    }

    public interface IOWLAnonymousClassExpression : IOWLClassExpression
    {
    }

    public interface IOWLBooleanClassExpression : IOWLAnonymousClassExpression
    {
    }

    public interface IOWLNaryBooleanClassExpression : IOWLBooleanClassExpression, IHasOperands<IOWLClassExpression>
    {
    }

    public interface IOWLObjectIntersectionOf : IOWLNaryBooleanClassExpression
    {
    }

    public interface IOWLObjectUnionOf : IOWLNaryBooleanClassExpression
    {
    }

    public interface IOWLOneOfClassExpression : IOWLAnonymousClassExpression
    {
    }

    public interface IOWLObjectOneOf : IOWLOneOfClassExpression, IHasOperands<IOWLNamedIndividual>
    {
    }

    public interface IOWLDataOneOf : IOWLOneOfClassExpression, IOWLDataRange, IHasOperands<IOWLLiteral>
    {
    }

    public interface IOWLRestriction : IOWLAnonymousClassExpression
    {
        IOWLPropertyExpression PropertyExpression { get; }
    }

    public interface IOWLQuantifiedRestriction<out T> : IOWLRestriction, IHasFiller<T>
        where T : IOWLPropertyRange
    {
    }

    public interface IOWLObjectRestriction : IOWLRestriction
    {
        IOWLObjectPropertyExpression ObjectProperty { get; }
    }

    public interface IOWLQuantifiedObjectRestriction : IOWLQuantifiedRestriction<IOWLClassExpression>, IOWLObjectRestriction
    {
    }

    public interface IOWLQuantifiedDataRestriction : IOWLQuantifiedRestriction<IOWLDataRange>, IOWLDataRestriction
    {
    }

    public interface IOWLObjectCardinalityRestriction : IOWLCardinalityRestriction<IOWLClassExpression>, IOWLQuantifiedObjectRestriction
    {
    }

    public interface IOWLDataCardinalityRestriction : IOWLCardinalityRestriction<IOWLDataRange>, IOWLQuantifiedDataRestriction
    {
    }

    public interface IOWLObjectExactCardinality : IOWLObjectCardinalityRestriction
    {
    }

    public interface IOWLObjectMinCardinality : IOWLObjectCardinalityRestriction
    {
    }

    public interface IOWLObjectMaxCardinality : IOWLObjectCardinalityRestriction
    {
    }

    public interface IOWLDataExactCardinality : IOWLDataCardinalityRestriction
    {
    }

    public interface IOWLDataMinCardinality : IOWLDataCardinalityRestriction
    {
    }

    public interface IOWLDataMaxCardinality : IOWLDataCardinalityRestriction
    {
    }

    public interface IOWLObjectHasValue : IOWLHasValueRestriction<IOWLIndividual>, IOWLObjectRestriction
    {
    }

    public interface IOWLDataHasValue : IOWLHasValueRestriction<IOWLLiteral>, IOWLDataRestriction
    {
    }

    public interface IOWLObjectAllValuesFrom : IOWLQuantifiedObjectRestriction
    {
    }

    public interface IOWLObjectSomeValuesFrom : IOWLQuantifiedObjectRestriction
    {
    }

    public interface IOWLDataAllValuesFrom : IOWLQuantifiedDataRestriction
    {
    }

    public interface IOWLDataSomeValuesFrom : IOWLQuantifiedDataRestriction
    {
    }
}
