/*
 * Lists every individual in a signature. The IRI lookup is typed to return a named individual.
 */
using Cyteza.Kim.Common.Rfc3987;
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasIndividualsInSignature
    {
        IEnumerable<IOWLIndividual> IndividualsInSignature { get; }
        IOWLNamedIndividual GetNamedIndividualInSignature(Iri iri);
    }
}
