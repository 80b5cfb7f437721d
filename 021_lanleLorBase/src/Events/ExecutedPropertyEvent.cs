/*
 * Carries the outcome of executing a named property through a Prism composite event: publishers
 * build an ExecutedPropertyArgs and subscribers read it.
 */
using lanleLor.Base.Interfaces.Communication;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Events
{
	public class ExecutedPropertyArgs
	{
		public string PropertyName { get; }
		public ExecutionResult Result { get; }
		public string CustomMessage { get; }

		/// <summary>
		/// All three values are set only here and exposed through getter-only properties, so the
		/// args cannot change after publishing.
		/// </summary>
		public ExecutedPropertyArgs(string propertyName, ExecutionResult result, string customMessage = "")
		{
			PropertyName = propertyName;
			Result = result;
			CustomMessage = customMessage;
		}
	}

	public class ExecutedPropertyEvent : CompositePresentationEvent<ExecutedPropertyArgs>
	{
	}
}
