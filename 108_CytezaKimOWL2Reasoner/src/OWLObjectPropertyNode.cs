/*
 * Node type for object properties, parallel to the data property node: the overrides hand the base
 * class the internalized top and bottom object properties, and constructors build empty,
 * single-entity or multi-entity nodes.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    internal class OWLObjectPropertyNode : DefaultNode<IOWLObjectProperty>
    {
        protected override IOWLObjectProperty TopEntity => InternalizedEntities.OWLTopObjectProperty;

        protected override IOWLObjectProperty BottomEntity => InternalizedEntities.OWLBottomObjectProperty;

        /// <summary>
        /// Created once during type initialization and reused everywhere; each holds just one of
        /// the two internalized entities.
        /// </summary>
        public static OWLObjectPropertyNode TopNode { get; } = new OWLObjectPropertyNode(InternalizedEntities.OWLTopObjectProperty);
        public static OWLObjectPropertyNode BottomNode { get; } = new OWLObjectPropertyNode(InternalizedEntities.OWLBottomObjectProperty);

        public OWLObjectPropertyNode() : base()
        {

        }

        public OWLObjectPropertyNode(IOWLObjectProperty entity) : base(entity)
        {

        }

        public OWLObjectPropertyNode(IEnumerable<IOWLObjectProperty> entities) : base(entities)
        {

        }
    }
}
