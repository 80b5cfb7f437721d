/*
 * Entry point: it builds the services and parses the arguments. Invalid arguments end with
 * ArgumentException; otherwise it runs the chosen commands and returns their combined exit code.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Extensions.DependencyInjection;

using Serilog;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            // Building the services first also sets the static Serilog logger that the error below
            // writes to.
            var provider = Startup.BuildServiceCollection().BuildServiceProvider();
            var parser = new CliParser(args);
            if (!parser.Valid)
            {
                Log.Error(
                    "Need at least 2 or 3 parameters in exact order: metrics directory, upload url, [\"--dry-run\"], [\"commands\"]");
                return (int)ExitCode.ArgumentException;
            }

            return (int)await new CommandExecution(provider).ExecuteCommandsAsync(parser).ConfigureAwait(false);
        }
    }
}
