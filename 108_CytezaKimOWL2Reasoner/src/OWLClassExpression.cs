namespace Cyteza.Kim.OWL2Reasoner
{
	/// <summary>
	/// <p>
	/// A class expression corresponds to a class description which is a concept in Description Logics
	/// terminology.
	/// Class expressions may be restrictions, complements, intersections, unions and enumerations of individuals
	/// (nominals). Class expressions can also be named classes.
	/// </p>
	/// Represents a class in the OWL 2 API.
	/// </summary>
	internal abstract class OWLClassExpression : OWLObject, IOWLClassExpression
	{
		/// <summary>
		/// Determines if this class expression represents the class OWLThing.
		/// </summary>
		public abstract bool IsOWLThing { get; }

		/// <summary>
		/// Determines if this class expression represents the class OWLNothing.
		/// </summary>
		public abstract bool IsOWLNothing { get; }

		protected OWLClassExpression()
		{
		}
	}
}
