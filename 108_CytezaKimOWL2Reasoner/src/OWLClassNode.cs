/*
 * Specializes the entity node for classes, using the owl:Thing and owl:Nothing wrappers as top and
 * bottom. The shared TopNode and BottomNode each hold only that one entity, so IsTopNode or
 * IsBottomNode is true for them.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
	using System.Collections.Generic;

	internal class OWLClassNode : DefaultNode<IOWLClass> 
	{
		protected override IOWLClass TopEntity => InternalizedEntities.OWLThing;

		protected override IOWLClass BottomEntity => InternalizedEntities.OWLNothing;

		public static OWLClassNode TopNode { get; } = new OWLClassNode(InternalizedEntities.OWLThing);

		public static OWLClassNode BottomNode { get; } = new OWLClassNode(InternalizedEntities.OWLNothing);

		public OWLClassNode()
		{
		}

		public OWLClassNode(IOWLClass entity) : base(entity)
		{
		}

		public OWLClassNode(IEnumerable<IOWLClass> entities) : base(entities)
		{
		}
	}
}
