namespace Cyteza.Kim.OWL2Reasoner
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// See OWLAPI spec https://www.w3.org/TR/owl2-syntax/#Individual_Typing
	/// Represents an ClassAssertion axiom in an ontology.
	/// A class assertion axiom states that an individual is an instance of a class description.
	/// </summary>
	internal class OWLClassAssertionAxiom : OWLIndividualAxiom, IOWLClassAssertionAxiom
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OWLClassAssertionAxiom"/> class.
		/// </summary>
		/// <param name="individual">The individual.</param>
		/// <param name="classExpression">The IOWL class expression.</param>
		/// <param name="annotations">The collection of annotations applicable with this class assertion.</param>
		public OWLClassAssertionAxiom(
			IOWLIndividual individual,
			IOWLClassExpression classExpression,
			IEnumerable<IOWLAnnotation> annotations) : base(annotations)
		{
			Individual = individual ?? throw new ArgumentNullException(nameof(individual));
			ClassExpression = classExpression ?? throw new ArgumentNullException(nameof(classExpression));
		}

		/// <summary>
		/// Gets the individual who is stating the class assertion axiom.
		/// </summary>
		public IOWLIndividual Individual { get; }

		/// <summary>
		/// Gets the class description that the individual has been asserted to be an instance of.
		/// </summary>
		public IOWLClassExpression ClassExpression { get; }

		/// <summary>
		/// Returns a IOWL class assertion representation of a OWL Class assertion object.
		/// </summary>
		/// <returns>String.</returns>
		public override string ToString()
		{
			return string.Format("{0}: {1} a {2}", nameof(OWLClassAssertionAxiom), Individual, ClassExpression);
		}
	}
}
