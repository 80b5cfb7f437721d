/*
 * The OWL 2 axioms that the ontology holds: class, property, individual and annotation axioms.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLAxiom : IOWLObject, IHasAnnotations
    {
    }

    public interface IOWLLogicalAxiom : IOWLAxiom
    {
    }

    public interface IOWLAnnotationAxiom : IOWLAxiom
    {
    }

    public interface IOWLClassAxiom : IOWLLogicalAxiom
    {
    }

    public interface IOWLNaryAxiom<out TOperand> : IOWLAxiom, IHasOperands<TOperand>
        where TOperand : IOWLObject
    {
    }

    /// <summary>Marks n-ary class axioms that stand for a set of pairwise subclass axioms.</summary>
    public interface IOWLSubClassOfAxiomSetShortCut
    {
    }

    public interface IOWLEquivalentClassesAxiom : IOWLNaryClassAxiom
    {
    }

    public interface IOWLSubClassOfAxiom : IOWLClassAxiom
    {
        IOWLClassExpression SubClass { get; }

        IOWLClassExpression SuperClass { get; }
    }

    public interface IOWLIndividualAxiom : IOWLLogicalAxiom
    {
    }

    public interface IOWLPropertyAxiom : IOWLLogicalAxiom
    {
    }

    public interface IOWLUnaryPropertyAxiom<out TProperty> : IOWLPropertyAxiom, IHasProperty<TProperty>
        where TProperty : IOWLPropertyExpression
    {
    }

    public interface IOWLPropertyDomainAxiom<out TProperty> : IOWLUnaryPropertyAxiom<TProperty>, IHasDomain<IOWLClassExpression>
        where TProperty : IOWLPropertyExpression
    {
    }

    public interface IOWLPropertyRangeAxiom<out TProperty, out TRange> : IOWLUnaryPropertyAxiom<TProperty>, IHasRange<TRange>
        where TProperty : IOWLPropertyExpression
        where TRange : IOWLPropertyRange
    {
    }

    public interface IOWLObjectPropertyDomainAxiom : IOWLPropertyDomainAxiom<IOWLObjectPropertyExpression>
    {
    }

    public interface IOWLDataPropertyDomainAxiom : IOWLPropertyDomainAxiom<IOWLDataPropertyExpression>
    {
    }

    public interface IOWLObjectPropertyRangeAxiom : IOWLPropertyRangeAxiom<IOWLObjectPropertyExpression, IOWLClassExpression>
    {
    }

    public interface IOWLDataPropertyRangeAxiom : IOWLPropertyRangeAxiom<IOWLDataPropertyExpression, IOWLDataRange>
    {
    }

    public interface IOWLSubPropertyAxiom<out TProperty> : IOWLPropertyAxiom
        where TProperty : IOWLPropertyExpression
    {
        TProperty SubProperty { get; }

        TProperty SuperProperty { get; }
    }

    public interface IOWLSubObjectPropertyOfAxiom : IOWLSubPropertyAxiom<IOWLObjectPropertyExpression>
    {
    }

    public interface IOWLSubDataPropertyOfAxiom : IOWLSubPropertyAxiom<IOWLDataPropertyExpression>
    {
    }

    public interface IOWLPropertyAssertionAxiom<out TProperty, out TObject> : IOWLIndividualAxiom, IHasSubject<IOWLIndividual>, IHasProperty<TProperty>, IHasObject<TObject>
        where TProperty : IOWLPropertyExpression
        where TObject : IOWLPropertyAssertionObject
    {
    }

    public interface IOWLObjectPropertyAssertionAxiom : IOWLPropertyAssertionAxiom<IOWLObjectPropertyExpression, IOWLIndividual>
    {
    }

    public interface IOWLDataPropertyAssertionAxiom : IOWLPropertyAssertionAxiom<IOWLDataPropertyExpression, IOWLLiteral>
    {
    }

    public interface IOWLAnnotationPropertyDomainAxiom : IOWLAnnotationAxiom
    {
        IOWLAnnotationProperty Property { get; }

        IOWLEntity Domain { get; }
    }

    public interface IOWLAnnotationPropertyRangeAxiom : IOWLAnnotationAxiom
    {
        IOWLAnnotationProperty Property { get; }

        IOWLEntity Range { get; }
    }
}
