namespace Cyteza.Kim.OWL2Reasoner
{
	using System.Collections.Generic;
	using System.Linq;

	internal class ClassHierarchyInfo : HierarchyInfoBase<IOWLClass>
	{
		/// <summary>
		/// Constructs a new object that builds the class hierarchy of a particular ontology.
		/// </summary>
		/// <param name="ontology">The ontology from which the asserted class hierarchy is taken.
		/// </param>
		public ClassHierarchyInfo(IOWLOntology ontology)
            : base(new ExplicitClassHierarchyProvider(ontology))
        {
		}

		/// <summary>
		/// Creates a new node.
		/// </summary>
		/// <param name="cycle">The cycle for which a node should be created.</param>
		/// <returns>A class node containing the specified classes.</returns>
		protected override DefaultNode<IOWLClass> CreateNode(IEnumerable<IOWLClass> cycle)
		{
			return new OWLClassNode(cycle);
        }

        protected override DefaultNode<IOWLClass> CreateNode()
        {
            return new OWLClassNode();
        }

        protected override IEnumerable<IOWLClass> GetEntities(IOWLOntology ontology)
        {
            return ontology.ClassesInSignature;
        }
    }
}
