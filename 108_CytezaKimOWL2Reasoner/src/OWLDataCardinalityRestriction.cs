/*
 * Adds a data property to a cardinality restriction over a data range. The base constructor runs
 * first, so a null filler throws before the null-property check here.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
	using System;

	internal abstract class OWLDataCardinalityRestriction : OWLCardinalityRestriction<IOWLDataRange>, IOWLDataCardinalityRestriction
	{
		public override IOWLPropertyExpression PropertyExpression => DataProperty;

		public IOWLDataPropertyExpression DataProperty { get; }

		protected OWLDataCardinalityRestriction(IOWLDataPropertyExpression property, uint cardinality, IOWLDataRange filler) : base(cardinality, filler)
		{
			DataProperty = property ?? throw new ArgumentNullException(nameof(property));
		}
	}
}
