/*
 * N-ary class axiom over a read-only collection of class expressions, with a membership test for
 * one expression. It also implements IOWLSubClassOfAxiomSetShortCut.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLNaryClassAxiom : IOWLClassAxiom, IOWLNaryAxiom<IOWLClassExpression>, IOWLSubClassOfAxiomSetShortCut
    {
        IReadOnlyCollection<IOWLClassExpression> ClassExpressions { get; }
        bool Contains(IOWLClassExpression owlClassExpression);
    }
}
