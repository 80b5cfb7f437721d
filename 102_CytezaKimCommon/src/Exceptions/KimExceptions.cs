namespace Cyteza.Kim.Common.Exceptions
{
	/// <summary>The ontology uses a construct that the Kim libraries do not support.</summary>
	public class UnsupportedFeatureException : Exception
	{
		public UnsupportedFeatureException(string message) : base(message) { }
	}

	/// <summary>The ontology cannot serve as a Kim: its definitions contradict each other.</summary>
	public class UnusableKimException : Exception
	{
		public UnusableKimException(string message) : base(message) { }
	}

	/// <summary>A value does not satisfy the type constraints of its property.</summary>
	public class ValueInconsistencyException : Exception
	{
		public ValueInconsistencyException(string message) : base(message) { }
	}

	/// <summary>Constraints that cannot hold together, such as a lower bound above the upper bound.</summary>
	public class LogicalInconsistencyException : Exception
	{
		public LogicalInconsistencyException(string message) : base(message) { }
	}
}
