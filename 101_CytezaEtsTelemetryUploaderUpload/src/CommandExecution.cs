/*
 * Runs the commands chosen on the command line and folds their results into one process exit code.
 * The chosen flags, or All when none matched, are resolved from the service provider. Every
 * command is started with the same options, and all of them are awaited before any result is
 * inspected. Each failed command is logged, and one of the failing codes is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Cyteza.Ets.Telemetry.Uploader.UploaderProcess.Commands;

using Microsoft.Extensions.DependencyInjection;

using Serilog;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public class CommandExecution
    {
        private const ExitCode SuccessExitCode = ExitCode.Success;
        private readonly IServiceProvider _serviceProvider;

        public CommandExecution(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        public async Task<ExitCode> ExecuteCommandsAsync(CliParser parser)
        {
            if (parser == null) { throw new ArgumentNullException(nameof(parser)); }
            // parser.Options is passed on as-is, so this should only be called for a parser whose
            // Valid is true, as Program ensures.
            var results = (await StartCommandsAsync(parser.Options,
                GetCommands(_serviceProvider, GetCommandsOrDefault(parser)))
                    .ConfigureAwait(false)).Where(result => result.Value != SuccessExitCode).ToList();

            if (results.Any())
            {
                foreach (var result in results)
                {
                    Log.Warning("Command of type '{Type}' exited with {ExitCode}", result.Key.GetType(), result.Value);
                }
                // When several commands fail, only one code is returned; the others appear only in
                // the log.
                var exitCode = results.First().Value;
                Log.Warning("Exiting with {ExitCode}", exitCode);
                return exitCode;
            }
            Log.Information("Exiting with {ExitCode}", SuccessExitCode);
            return SuccessExitCode;
        }

        /// <summary>
        /// None means no command token matched, so every command runs.
        /// </summary>
        private static UploaderCommands GetCommandsOrDefault(CliParser parser) =>
            UploaderCommands.None == parser.Commands ? UploaderCommands.All : parser.Commands;

        private static async Task<IDictionary<IUploaderCommand, ExitCode>> StartCommandsAsync(UploaderOptions options,
            IEnumerable<IUploaderCommand> commands)
        {
            // Calling HandleCommandAsync here starts all commands at once, so they run
            // concurrently.
            var uploadTasks = commands.ToDictionary(command => command, command => command.HandleCommandAsync(options));
            // If a task faults, WhenAll rethrows out of this method. Otherwise every task has
            // completed, so reading Result below does not block.
            await Task.WhenAll(uploadTasks.Values).ConfigureAwait(false);
            return uploadTasks.ToDictionary(kv => kv.Key, kv => kv.Value.Result);
        }

        private static IEnumerable<IUploaderCommand> GetCommands(IServiceProvider serviceProvider,
            UploaderCommands commands)
        {
            // Each flag is tested separately, so a combined value resolves both commands.
            if (commands.HasFlag(UploaderCommands.Metrics))
            {
                yield return serviceProvider.GetRequiredService<IUploadMetricsCommand>();
            }
            if (commands.HasFlag(UploaderCommands.ErrorLogs))
            {
                yield return serviceProvider.GetRequiredService<IUploadErrorLogsCommand>();
            }
        }
    }
}
