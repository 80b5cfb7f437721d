namespace Cyteza.Kim.OWL2Reasoner
{
	/// <summary>
	/// Represents an anonymous class expression; in other words,
	/// a class expression that doesn't have a URI. Composite class descriptions are represented by
	/// expressions of this type. An anonymous class expression may also be a class restriction.
	/// </summary>
	internal abstract class OWLAnonymousClassExpression : OWLClassExpression, IOWLAnonymousClassExpression
	{
		public override bool IsOWLThing => false;

		public override bool IsOWLNothing => false;

		protected OWLAnonymousClassExpression()
		{
		}
	}
}
