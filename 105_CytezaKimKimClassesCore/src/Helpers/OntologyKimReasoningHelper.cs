using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.OntologyInformation;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimClassesCore.Helpers
{
    public class OntologyKimReasoningHelper
    {
        private readonly OntologyReasoningHelper ontologyReasoningHelper;
        private readonly IEnumerable<string> prefixesToPrefer;

        public OntologyKimReasoningHelper(OntologyReasoningHelper ontologyReasoningHelper, IEnumerable<string> prefixesToPrefer)
        {
            this.ontologyReasoningHelper = ontologyReasoningHelper;
            this.prefixesToPrefer = prefixesToPrefer;
        }

        /// <summary>
        /// Retrieves the most specific subclass from the OWL2 reasoner, where also a C# class extending or implementing the uri of that class exists.
        /// No instances of that C# class are created.
        /// <param name="kimInterfaceType">The C# interface representing a KIM Class</param>
        /// <param name="individual">An OWL individual.</param>
        /// <exception cref="InvalidOperationException">When there is no match between classes in the OWL ontology in which the individual occurs and a C# KIM interface.</exception>
        /// </summary>
        public Type GetImplementingMostSpecificSubClass(Type kimInterfaceType,IOWLNamedIndividual individual) 
        {
            kimInterfaceType = kimInterfaceType ?? throw new ArgumentNullException(nameof(kimInterfaceType));
            individual = individual ?? throw new ArgumentNullException(nameof(individual));

            IEnumerable<IOWLClass> mostSpecificSubclasses = RetrieveMostSpecificOntologySubclasses(individual, kimInterfaceType);

            // Retrieve enumerable of Iri and return type.
            var matchingTypes = ReflectionHelpers.RetrieveMostSpecificSubTypes(kimInterfaceType).ToList()
                .Where(type =>
                {
                    var iri = ReflectionHelpers.GetIriForKimType(type);
                    return iri != null && mostSpecificSubclasses.Select(subClass => subClass.Iri).Contains((Iri)iri);
                })
                .ToList();
            if (matchingTypes.Count > 1)
            {
                Console.WriteLine(
                    "!!! Warning\nWe found more than one most specific subclass for the individual that a 'generic relation' is pointing to" +
                    string.Join(",", matchingTypes.Select(i => i.ToString())) +
                    $"for individual: {individual.Iri}" +
                    $"Taking first and ignoring the rest!");
            }

            if (matchingTypes.Count == 0)
            {
                throw new InvalidOperationException($"Could not retrieve specific subclass of individual {individual.Iri} that matches KIM interface type {kimInterfaceType}");
            }

            return matchingTypes.First();
        }

        /// <summary>
        /// Retrieves relevant subclasses of the provide OWL individual
        /// </summary>
        public IEnumerable<IOWLClass> GetRelevantOntologySubclasses(IOWLNamedIndividual individual, Type kimInterfaceType)
        {
            kimInterfaceType = kimInterfaceType ?? throw new ArgumentNullException(nameof(kimInterfaceType));
            var subclasses = ontologyReasoningHelper.GetTypes(individual).ToList();
            if (subclasses.Any(s =>
                prefixesToPrefer.Any(p =>
                    s.Iri.IriString.StartsWith(p, StringComparison.InvariantCultureIgnoreCase))))
            {
                subclasses = subclasses.Where(s =>
                        prefixesToPrefer.Any(p =>
                            s.Iri.IriString.StartsWith(p, StringComparison.InvariantCultureIgnoreCase)))
                    .ToList();
            }

            var types = kimInterfaceType.Assembly.GetTypes();
            var allKimTypeIris = types.Select(kimType => ReflectionHelpers.TryGetIriForKimType(kimType)).OfType<Iri>();
            subclasses = subclasses.Where(s => allKimTypeIris.Contains(s.Iri)).ToList();
            return subclasses;
        }

        /// <summary>
        /// Retrieves every OWL individual of the ontology class whose IRI is declared by the given KIM type.
        /// Returns an empty enumerable when the KIM type declares no IRI.
        /// </summary>
        public IEnumerable<IOWLNamedIndividual> RetrieveOwlIndividualsToMatchWithType(Type kimType) {
            var iri = ReflectionHelpers.GetIriForKimType(kimType);
            return iri == null ? Enumerable.Empty<IOWLNamedIndividual>() : ontologyReasoningHelper.GetIndividuals(iri.Value);
        }

        private IEnumerable<IOWLClass> RetrieveMostSpecificOntologySubclasses(IOWLNamedIndividual individual, Type kimInterfaceType)
        {
            var relevantOntologySubclasses = GetRelevantOntologySubclasses(individual, kimInterfaceType).ToList();
            var subClassesToSearch = new List<IOWLClass>();

            foreach(var individualSubClass in relevantOntologySubclasses)
            {
                // For every relevant ontology subclass, we check if it's subclasses are also within the individual sublclasses.
                // If it's subclasses are there too, we can ignore it and search in the subclasses
                var subclassesOfClass = ontologyReasoningHelper.Reasoner.GetSubClasses(individualSubClass, false);
                var subclassesOfIndividualSubclass = subclassesOfClass.Select(s => s.Iri).Where(uri => uri != individualSubClass.Iri).ToList();


                var relevantOntologySubClassIris = relevantOntologySubclasses.Select(s => s.Iri);
                var intersection = subclassesOfIndividualSubclass.Intersect(relevantOntologySubClassIris).ToList();


                if(!intersection.Any())
                {
                    // At this point, we can assume that the subClass we are currently looking at, is the most specific one.
                    subClassesToSearch.Add(individualSubClass);
                }
            }

            return subClassesToSearch;
        }



    }
}
