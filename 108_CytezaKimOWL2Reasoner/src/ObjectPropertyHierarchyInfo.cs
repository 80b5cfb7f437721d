/*
 * Specializes HierarchyInfoBase for object properties: the explicit object property provider built
 * from the ontology drives the child, parent and equivalence queries, and the overrides build
 * OWLObjectPropertyNode instances.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    internal class ObjectPropertyHierarchyInfo : HierarchyInfoBase<IOWLObjectProperty>
    {
        public ObjectPropertyHierarchyInfo(IOWLOntology ontology) : base(new ExplicitObjectPropertyHierarchyProvider(ontology))
        {

        }

        protected override DefaultNode<IOWLObjectProperty> CreateNode(IEnumerable<IOWLObjectProperty> cycle)
        {
            return new OWLObjectPropertyNode(cycle);
        }

        protected override DefaultNode<IOWLObjectProperty> CreateNode()
        {
            return new OWLObjectPropertyNode();
        }

        /// <summary>
        /// Reads the ontology passed in here, which need not be the one given to the constructor.
        /// </summary>
        protected override IEnumerable<IOWLObjectProperty> GetEntities(IOWLOntology ontology)
        {
            return ontology.ObjectPropertiesInSignature;
        }
    }
}
