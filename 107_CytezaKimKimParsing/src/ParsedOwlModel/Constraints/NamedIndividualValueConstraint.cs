/*
 * Holds the named-individual values of object-property has-value restrictions. ParseAndAdd accepts
 * only object has-value restrictions whose target is a named individual, and stores that
 * individual wrapped as IndividualAsIri. Add accepts an already parsed individual and skips it if
 * an equal entry is present.
 */
using System;
using System.Collections.Generic;
using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Values;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints
{
    /// <summary>
    /// Encapsulates a sequence of <see cref="IParsedHasValueRestriction"/>s in a single named individual
    /// and offers methods to add new values
    /// </summary>
    public class NamedIndividualValueConstraint : IValueConstraint
    {
        public NamedIndividualValueConstraint()
        {
            parsedValueRestrictions = new List<IParsedHasValueRestriction>();
        }

        /// <summary>
        /// Shares the given list instead of copying it.
        /// </summary>
        private NamedIndividualValueConstraint(List<IParsedHasValueRestriction> restrictions)
        {
            parsedValueRestrictions = restrictions;
        }

        public IReadOnlyCollection<IParsedHasValueRestriction> ParsedHasValueRestrictions
        {
            get { return parsedValueRestrictions;  }
        }

        private readonly List<IParsedHasValueRestriction> parsedValueRestrictions;


        public void ParseAndAdd(IOWLHasValueRestriction<IOWLObject> hasValueRestriction)
        {
            // Data has-value restrictions are handled by LiteralValueConstraint.ParseAndAdd, not
            // here.
            if (!(hasValueRestriction is IOWLObjectHasValue))
            {
                throw new UnhandledTypeException($"Has value restriction in not of type {typeof(IOWLObjectHasValue)}");
            }

            var value = ((IOWLObjectHasValue)hasValueRestriction).Value;

            switch (value)
            {
                case IOWLNamedIndividual namedIndividual:
                    parsedValueRestrictions.Add(IndividualAsIri.Create(namedIndividual));
                    break;
                // Any target that is not a named individual fails with an exception rather than
                // being silently dropped.
                default:
                    throw new UnsupportedFeatureException($"Unexpected target of an object has value restriction: <{hasValueRestriction.Value}>");
            }
        }

        /// <summary>
        /// Ergänzt den Bestand der NamedIndividuals in den restrictions
        /// </summary>
        /// <param name="parsedNamedIndividual"></param>
        public void Add(IParsedNamedIndividual parsedNamedIndividual)
        {
            // The duplicate test relies on the entries' equality, and ParseAndAdd never applies
            // it. A value added by both paths can therefore appear twice if the IndividualAsIri
            // and the parsed individual do not compare equal.
            if (!this.parsedValueRestrictions.Contains(parsedNamedIndividual))
            {
                this.parsedValueRestrictions.Add(parsedNamedIndividual);
            }
        }
    }
}
