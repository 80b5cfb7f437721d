/*
 * Index over class axioms that exposes all subclass and equivalent-class axioms. It also looks up
 * equivalent-class axioms that mention a given expression.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLClassExpressionAxiomIndex
    {
        IReadOnlyCollection<IOWLSubClassOfAxiom> SubClassOfAxioms { get; }
        IReadOnlyCollection<IOWLEquivalentClassesAxiom> AllEquivalentClassesAxioms { get; }

        IEnumerable<IOWLEquivalentClassesAxiom> EquivalentClassesAxioms(IOWLClassExpression classExpression);
        /// <summary>
        /// The subclass lookups take a named class, not a general class expression.
        /// </summary>
        IEnumerable<IOWLSubClassOfAxiom> SubClassAxiomsForSuperClass(IOWLClass superClass);
        IEnumerable<IOWLSubClassOfAxiom> SubClassAxiomsForSubClass(IOWLClass subClass);
    }
}
