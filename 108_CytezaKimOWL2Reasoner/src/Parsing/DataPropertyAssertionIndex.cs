/*
 * The data property assertions of an ontology, found by their subject and by subject and property.
 */
namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    public class DataPropertyAssertionIndex : IEnumerable<IOWLDataPropertyAssertionAxiom>
    {
        private readonly Dictionary<IOWLIndividual, List<IOWLDataPropertyAssertionAxiom>> bySubject = new();
        private readonly HashSet<IOWLDataPropertyAssertionAxiom> axioms = new();

        public bool Add(IOWLDataPropertyAssertionAxiom axiom)
        {
            if (axiom == null)
                throw new ArgumentNullException(nameof(axiom));
            if (!axioms.Add(axiom))
                return false;
            if (!bySubject.TryGetValue(axiom.Subject, out var list))
                bySubject.Add(axiom.Subject, list = new List<IOWLDataPropertyAssertionAxiom>());
            list.Add(axiom);
            return true;
        }

        public IEnumerable<IOWLDataPropertyAssertionAxiom> Get(IOWLIndividual subject)
        {
            return bySubject.TryGetValue(subject, out var list) ? list : Enumerable.Empty<IOWLDataPropertyAssertionAxiom>();
        }

        public IEnumerable<IOWLDataPropertyAssertionAxiom> Get(IOWLIndividual subject, IOWLDataPropertyExpression property)
        {
            return Get(subject).Where(axiom => axiom.Property.Equals(property));
        }

        public IEnumerator<IOWLDataPropertyAssertionAxiom> GetEnumerator() => axioms.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
