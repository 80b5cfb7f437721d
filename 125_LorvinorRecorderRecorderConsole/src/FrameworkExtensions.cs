/*
 * Calls the program makes that .NET Framework lacks: Process.Start(fileName, arguments), each
 * argument passed as it is, and Serilog's Log.CloseAndFlushAsync (only built for newer runtimes),
 * which flushes and closes the logger as CloseAndFlush does.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Serilog;

namespace Lorvinor.Recorder.RecorderConsole
{
	internal static class FrameworkExtensions
	{
		extension(Process)
		{
			public static Process Start(string fileName, IEnumerable<string> arguments)
			{
				var startInfo = new ProcessStartInfo(fileName) { UseShellExecute = false };
				foreach (var argument in arguments)
					startInfo.ArgumentList.Add(argument);
				return Process.Start(startInfo)!;
			}
		}

		extension(Log)
		{
			public static ValueTask CloseAndFlushAsync()
			{
				Log.CloseAndFlush();
				return default;
			}
		}
	}
}
