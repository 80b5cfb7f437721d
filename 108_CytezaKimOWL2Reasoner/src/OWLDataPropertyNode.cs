/*
 * Node type for data properties: it gives the base class the top and bottom data properties and
 * offers two shared nodes plus constructors for an empty, single-entity or multi-entity node.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    internal class OWLDataPropertyNode : DefaultNode<IOWLDataProperty>
    {
        protected override IOWLDataProperty TopEntity => InternalizedEntities.OWLTopDataProperty;

        protected override IOWLDataProperty BottomEntity => InternalizedEntities.OWLBottomDataProperty;

        /// <summary>
        /// Created once during type initialization and shared by all callers; each holds only its
        /// own internalized entity.
        /// </summary>
        public static OWLDataPropertyNode TopNode { get; } = new OWLDataPropertyNode(InternalizedEntities.OWLTopDataProperty);
        public static OWLDataPropertyNode BottomNode { get; } = new OWLDataPropertyNode(InternalizedEntities.OWLBottomDataProperty);

        public OWLDataPropertyNode() : base()
        {

        }

        public OWLDataPropertyNode(IOWLDataProperty entity) : base(entity)
        {

        }

        public OWLDataPropertyNode(IEnumerable<IOWLDataProperty> entities) : base(entities)
        {

        }
    }
}
