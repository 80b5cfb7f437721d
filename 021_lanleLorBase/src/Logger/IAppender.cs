/*
 * A disposable log sink that appends a LogItem, returns a long, and exposes its log directory
 * path.
 */
using System;

namespace lanleLor.Base.Logger
{
	public interface IAppender : IDisposable
	{
		long Append(LogItem logItem);

		string LogDirectoryPath { get; }
	}
}
