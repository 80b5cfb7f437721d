namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides access to the parents and children of properties in the asserted hierarchy of an ontology and its imports closure.
    /// </summary>
    internal class ExplicitDataPropertyHierarchyProvider : IExplicitHierarchyProvider<IOWLDataProperty>
    {
        private readonly IOWLOntology ontology;

        /// <summary>
        /// Constructs a new object that provides access to the parents and children of properties in
        /// the asserted hierarchy of an ontology and its imports closure.
        /// </summary>
        /// <param name="ontology">The base ontology</param>
        public ExplicitDataPropertyHierarchyProvider(IOWLOntology ontology)
        {
            this.ontology = ontology;
        }

        public IEnumerable<IOWLDataProperty> GetParents(IOWLDataProperty child)
        {
            return ontology.SubDataPropertyAxiomsForSubProperty(child).Select(axiom => axiom.SuperProperty).OfType<IOWLDataProperty>();
        }

        public IEnumerable<IOWLDataProperty> GetChildren(IOWLDataProperty parent)
        {
            return ontology.SubDataPropertyAxiomsForSuperProperty(parent).Select(axiom => axiom.SubProperty).OfType<IOWLDataProperty>();
        }
    }
}
