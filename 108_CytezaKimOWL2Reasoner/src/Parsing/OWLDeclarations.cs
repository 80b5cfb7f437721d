/*
 * Groups the six declaration stores that the parsers fill and read, one store per OWL entity kind.
 */
using Cyteza.Kim.OWL2Reasoner.Vocab;

#nullable enable

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    public class OWLDeclarations
    {
        public OWLClassDeclarations OWLClasses { get; } = new OWLClassDeclarations();

        public OWLDatatypeDeclarations OWLDatatypes { get; } = new OWLDatatypeDeclarations();

        public OWLObjectPropertyDeclarations OWLObjectProperties { get; } = new OWLObjectPropertyDeclarations();

        public OWLDataPropertyDeclarations OWLDataProperties { get; } = new OWLDataPropertyDeclarations();

        public OWLAnnotationPropertyDeclarations OWLAnnotationProperties { get; } = new OWLAnnotationPropertyDeclarations();

        public OWLNamedIndividualDeclarations OWLNamedIndividuals { get; } = new OWLNamedIndividualDeclarations();

        /// <summary>
        /// Initializes a new <see cref="OWLDeclarations"/> with the Built-Ins and OWL EntityIRIs that are always declared.
        /// </summary>
        public OWLDeclarations()
        {
            // Five of the six stores are seeded from the Vocab built-in IRI lists, so axiom
            // parsing can resolve those terms without an explicit declaration in the input.
            // OWLNamedIndividuals starts empty and grows only as individuals are declared or
            // asserted.
            foreach (var owlClass in Vocab.OWLClass.IRIs)
                OWLClasses.Emplace(owlClass);

            foreach (var owlDatatype in Vocab.OWLDatatype.DatatypeIRIs)
                OWLDatatypes.Emplace(owlDatatype);

            foreach (var owlObjectProperty in Vocab.OWLObjectProperty.IRIs)
                OWLObjectProperties.Emplace(owlObjectProperty);

            foreach (var owlDataProperty in Vocab.OWLDataProperty.IRIs)
                OWLDataProperties.Emplace(owlDataProperty);

            foreach (var owlAnnotationProperty in Vocab.OWLAnnotationProperty.AnnotationPropertyIRIs)
                OWLAnnotationProperties.Emplace(owlAnnotationProperty);
        }
    }
}
