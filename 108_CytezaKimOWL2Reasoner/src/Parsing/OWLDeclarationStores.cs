/*
 * The declared entities of an ontology, one store per kind, each keyed by IRI. Emplace declares an
 * entity; Assert declares it when needed and hands it back.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal interface IOWLDeclarationStore
    {
        void Emplace(Iri iri);
    }

    public abstract class OWLDeclarationStore<TEntity> : Dictionary<Iri, TEntity>, IOWLDeclarationStore
    {
        private protected abstract TEntity Create(Iri iri);

        public void Emplace(Iri iri)
        {
            Assert(iri);
        }

        public TEntity Assert(Iri iri)
        {
            if (!TryGetValue(iri, out var entity))
            {
                entity = Create(iri);
                Add(iri, entity);
            }
            return entity;
        }
    }

    public class OWLClassDeclarations : OWLDeclarationStore<IOWLClass>
    {
        private protected override IOWLClass Create(Iri iri) => new OWLClass(iri);
    }

    public class OWLDatatypeDeclarations : OWLDeclarationStore<IOWLDatatype>
    {
        private protected override IOWLDatatype Create(Iri iri) => DataTypes.Interned.Datatypes.GetOrAdd(iri);
    }

    public class OWLObjectPropertyDeclarations : OWLDeclarationStore<IOWLObjectProperty>
    {
        private protected override IOWLObjectProperty Create(Iri iri) => new OWLObjectProperty(iri);
    }

    public class OWLDataPropertyDeclarations : OWLDeclarationStore<IOWLDataProperty>
    {
        private protected override IOWLDataProperty Create(Iri iri) => new OWLDataProperty(iri);
    }

    public class OWLAnnotationPropertyDeclarations : OWLDeclarationStore<IOWLAnnotationProperty>
    {
        private protected override IOWLAnnotationProperty Create(Iri iri) => new OWLAnnotationProperty(iri);
    }

    public class OWLNamedIndividualDeclarations : OWLDeclarationStore<IOWLNamedIndividual>
    {
        private protected override IOWLNamedIndividual Create(Iri iri) => new OWLNamedIndividual(iri);
    }
}
