namespace Cyteza.Kim.Common.Logging
{
	internal class LogEntry : ILogEntry
	{
		public LogEntry(string message)
		{
			Message = message;
		}

		public string Message { get; }
	}
}
