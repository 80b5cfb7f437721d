namespace Cyteza.Kim.Common.ProgressReporting
{
	/// <summary>
	/// The steps an ontology goes through on its way to runtime classes.
	/// </summary>
	public enum ParsingProgressPhases
	{
		RdfgGraphParsing,
		ParsingPhase,
		ConvertingParsedClassesToRuntimeClasses,
	}

	/// <summary>
	/// How far one phase has come: <see cref="Current"/> of <see cref="Total"/> items done.
	/// </summary>
	public readonly struct ParsingProgress
	{
		public ParsingProgress(ParsingProgressPhases phase, int current, int total)
		{
			Phase = phase;
			Current = current;
			Total = total;
		}

		public ParsingProgressPhases Phase { get; }

		public int Current { get; }

		public int Total { get; }

		public override string ToString() => $"{Phase} {Current}/{Total}";
	}
}
