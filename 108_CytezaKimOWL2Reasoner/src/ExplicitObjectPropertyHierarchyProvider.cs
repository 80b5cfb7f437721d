using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.OWL2Reasoner
{
    /// <summary>
    /// Provides access to the parents and children of properties in the asserted hierarchy of an ontology and its imports closure.
    /// </summary>
    internal class ExplicitObjectPropertyHierarchyProvider : IExplicitHierarchyProvider<IOWLObjectProperty>
    {
        private readonly IOWLOntology ontology;

        /// <summary>
        /// Constructs a new object that provides access to the parents and children of properties in
        /// the asserted hierarchy of an ontology and its imports closure.
        /// </summary>
        /// <param name="ontology">The base ontology</param>
        public ExplicitObjectPropertyHierarchyProvider(IOWLOntology ontology)
        {
            this.ontology = ontology;
        }

        public IEnumerable<IOWLObjectProperty> GetParents(IOWLObjectProperty child)
        {
            return ontology.SubObjectPropertyAxiomsForSubProperty(child).Select(axiom => axiom.SuperProperty).OfType<IOWLObjectProperty>();
        }

        public IEnumerable<IOWLObjectProperty> GetChildren(IOWLObjectProperty parent)
        {
            return ontology.SubObjectPropertyAxiomsForSuperProperty(parent).Select(axiom => axiom.SubProperty).OfType<IOWLObjectProperty>();
        }
    }
}
