using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Cyteza.Kim.Common.LoggingMicrosoftExtension
{
	/// <summary>
	/// The logger factory of the Kim libraries. The program sets <see cref="LoggerFactory"/> once at
	/// start; until then the libraries log nowhere.
	/// </summary>
	public static class LibraryLogging
	{
		public static ILoggerFactory LoggerFactory { get; set; } = NullLoggerFactory.Instance;

		public static ILogger CreateLogger(string categoryName) => new ForwardingLogger(categoryName);

		/// <summary>
		/// Static loggers are made before the program sets the factory, so each call asks the factory
		/// that is set now.
		/// </summary>
		private sealed class ForwardingLogger : ILogger
		{
			private readonly string categoryName;

			public ForwardingLogger(string categoryName)
			{
				this.categoryName = categoryName;
			}

			private ILogger Current => LoggerFactory.CreateLogger(categoryName);

			public IDisposable BeginScope<TState>(TState state) => Current.BeginScope(state);

			public bool IsEnabled(LogLevel logLevel) => Current.IsEnabled(logLevel);

			public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
				=> Current.Log(logLevel, eventId, state, exception, formatter);
		}
	}
}
