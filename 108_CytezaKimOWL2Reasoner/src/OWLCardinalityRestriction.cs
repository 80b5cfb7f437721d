namespace Cyteza.Kim.OWL2Reasoner
{
	using System;

	/// <summary>
	/// Abstract implementation of the cardinality restriction for class expressions.
	/// <p>
	/// A quantified cardinality restriction is a restriction that places a constraint on
	/// the cardinality(instance count) of the set of values that are related to an individual
	/// via a specified property. This restriction constrains the cardinality of the set of values
	/// that exist for a given individual/ property pair to be either, greater than or equal to (min cardinality),
	/// less than or equal to(max cardinality) or equal to(exact cardinality) some positive integer.
	/// </p>
	/// All cardinality restriction may be <i>qualified</i> or <i>unqualified</i>.
	/// A qualified cardinality restriction has an observable filler that names a class, data range or individual.
	/// An unqualified cardinality restriction is a restriction where the filler is omitted.In other words,
	/// qualified cardinality restrictions are N-Ary relations that have three arguments: an individual property
	/// pair and a filler (the qualification).
	/// </summary>
	internal abstract class OWLCardinalityRestriction<T> : OWLAnonymousClassExpression,
		IOWLCardinalityRestriction<T> where T : IOWLPropertyRange
	{
		protected OWLCardinalityRestriction(uint cardinality, T filler)
		{
			Cardinality = cardinality;
			Filler = filler ?? throw new ArgumentNullException(nameof(filler));
		}

		public uint Cardinality { get; }

		public T Filler { get; }

		public bool IsQualified => !Filler.IsTopEntity;

		public abstract IOWLPropertyExpression PropertyExpression { get; }
	}
}
