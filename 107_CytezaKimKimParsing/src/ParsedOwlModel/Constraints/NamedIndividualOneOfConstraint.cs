/*
 * Accumulates named individuals, each wrapped as an IndividualAsIri, as the allowed values of a
 * one-of constraint; Exists reports whether any has been added.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Values;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints
{
    public class NamedIndividualOneOfConstraint : IOneOfConstraint
    {
        private readonly List<IParsedHasValueRestriction> parsedHasValueRestrictions;

        public NamedIndividualOneOfConstraint()
        {
            // Starts with zero capacity, so Exists is false until ParseAndAdd runs.
            parsedHasValueRestrictions = new List<IParsedHasValueRestriction>(0);
        }

        /// <summary>
        /// Uses the caller's list directly rather than a copy.
        /// </summary>
        public NamedIndividualOneOfConstraint(List<IParsedHasValueRestriction> parsedHasValueRestrictions)
        {
            this.parsedHasValueRestrictions = parsedHasValueRestrictions;
        }

        public IReadOnlyCollection<IParsedHasValueRestriction> ParsedHasValueRestrictions => parsedHasValueRestrictions;

        public bool Exists => ParsedHasValueRestrictions.Any();

        public void ParseAndAdd(IOWLNamedIndividual owlNamedIndividual)
        {
            // There is no duplicate check, so adding the same individual twice stores two entries.
            parsedHasValueRestrictions.Add(IndividualAsIri.Create(owlNamedIndividual));
        }
    }
}
