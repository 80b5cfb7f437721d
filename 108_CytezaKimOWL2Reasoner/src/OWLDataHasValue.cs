namespace Cyteza.Kim.OWL2Reasoner
{
	using System;

	/// <summary>
	/// Represents an has value restriction on a data property and a literal value..
	/// <p>
	/// A OWLDataHasValue restriction is part of a value restriction restriction. It applies only
	/// to individuals and data properties. An individual belongs to the restriction if and only if
	/// it has the data property with the specified literal value.
	/// </p>
	/// </summary>
	internal class OWLDataHasValue : OWLValueRestriction<IOWLLiteral>, IOWLDataHasValue
	{
		public OWLDataHasValue(IOWLDataPropertyExpression property, IOWLLiteral value) : base(value)
		{
			DataProperty = property ?? throw new ArgumentNullException(nameof(property));
		}

		public override IOWLPropertyExpression PropertyExpression => DataProperty;

		public IOWLDataPropertyExpression DataProperty { get; }

		public override string ToString()
		{
			return string.Format("{0} {1} {2}", nameof(OWLDataHasValue), PropertyExpression, Value);
		}
	}
}
