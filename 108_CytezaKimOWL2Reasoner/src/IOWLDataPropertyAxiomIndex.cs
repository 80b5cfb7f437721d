/*
 * Index over data property axioms. It exposes full read-only collections of domain, range and
 * sub-property axioms, and supports lookups by property, by individual and by super- or
 * sub-property.
 */
using Cyteza.Kim.Common.Rfc3987;
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLDataPropertyAxiomIndex
    {
        IReadOnlyCollection<IOWLDataPropertyDomainAxiom> DataPropertyDomainAxioms { get; }
        IReadOnlyCollection<IOWLDataPropertyRangeAxiom> DataPropertyRangeAxioms { get; }
        IReadOnlyCollection<IOWLSubDataPropertyOfAxiom> SubDataPropertyOfAxioms { get; }
        /// <summary>
        /// The domain and range lookups accept any data property expression.
        /// </summary>
        IEnumerable<IOWLDataPropertyDomainAxiom> DataPropertyDomainAxiomsForProperty(IOWLDataPropertyExpression dataProperty);
        IEnumerable<IOWLDataPropertyRangeAxiom> DataPropertyRangeAxiomsForProperty(IOWLDataPropertyExpression dataProperty);
        IEnumerable<IOWLDataPropertyAssertionAxiom> DataPropertyAssertionAxioms(IOWLIndividual individual);
        /// <summary>
        /// Assertion lookups for an individual can be narrowed to one data property, given either
        /// as an object or by its IRI.
        /// </summary>
        IEnumerable<IOWLDataPropertyAssertionAxiom> DataPropertyAssertionAxioms(IOWLIndividual individual, IOWLDataProperty dataProperty);
        IEnumerable<IOWLDataPropertyAssertionAxiom> DataPropertyAssertionAxioms(IOWLIndividual individual, Iri dataPropertyIri);
        /// <summary>
        /// The sub-property lookups take a named data property rather than an expression.
        /// </summary>
        IEnumerable<IOWLSubDataPropertyOfAxiom> SubDataPropertyAxiomsForSuperProperty(IOWLDataProperty superProperty);
        IEnumerable<IOWLSubDataPropertyOfAxiom> SubDataPropertyAxiomsForSubProperty(IOWLDataProperty subProperty);
    }
}
