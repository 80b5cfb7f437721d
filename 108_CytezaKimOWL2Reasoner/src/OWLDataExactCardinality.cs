namespace Cyteza.Kim.OWL2Reasoner
{
	/// <summary>
	/// Class expression representing qualified/unqualified data cardinality restriction construct.
	/// A qualified data cardinality restriction for an OWL2 ontology.
	/// </summary>
	internal class OWLDataExactCardinality : OWLDataCardinalityRestriction, IOWLDataExactCardinality
	{
		public OWLDataExactCardinality(IOWLDataPropertyExpression property, uint cardinality, IOWLDataRange filler) : base(property, cardinality, filler)
		{
		}

		public override string ToString()
		{
			return string.Format("{0} {1} {2}", nameof(OWLDataExactCardinality), PropertyExpression, Filler);
		}
	}
}
