/*
 * The reasoner's RDF model as the parser hands it on: nodes, identifiers (IRIs and blank nodes) and
 * the consumer that collects the statements of one model and turns them into OWL declarations and
 * axioms.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.Parsing;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IRDFNode : IEquatable<IRDFNode>
    {
    }

    public interface IRDFIdentifier : IRDFNode, IEquatable<IRDFIdentifier>
    {
    }

    public interface IRDFIriNode : IRDFIdentifier
    {
        Iri Iri { get; }
    }

    public interface IRDFConsumer
    {
        void StartModel(Iri physicalIri);

        void EndModel(bool ok);

        void Statement(IRDFIdentifier subj, IRDFIriNode pred, IRDFNode obj);

        T HandleParseResult<T>(Func<IOWLOntologyIdentity, OWLDeclarations, OWLAxioms, T> func, TextWriter log = null);
    }
}
