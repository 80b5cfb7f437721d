/*
 * Supplies HierarchyInfoBase with the data-property pieces: a provider that reads asserted
 * SubDataPropertyOf axioms for parents and children, node creation from a cycle of properties or
 * with no members, and the ontology's declared data properties as the entities.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    internal class DataPropertyHierarchyInfo : HierarchyInfoBase<IOWLDataProperty>
    {
        public DataPropertyHierarchyInfo(IOWLOntology ontology) : base(new ExplicitDataPropertyHierarchyProvider(ontology))
        {
            
        }

        protected override DefaultNode<IOWLDataProperty> CreateNode(IEnumerable<IOWLDataProperty> cycle)
        {
            return new OWLDataPropertyNode(cycle);
        }

        protected override DefaultNode<IOWLDataProperty> CreateNode()
        {
            return new OWLDataPropertyNode();
        }

        protected override IEnumerable<IOWLDataProperty> GetEntities(IOWLOntology ontology)
        {
            return ontology.DataPropertiesInSignature;
        }
    }
}
