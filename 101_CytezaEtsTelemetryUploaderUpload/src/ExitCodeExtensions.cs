/*
 * Turns any exit code into Success during a dry run and leaves it unchanged otherwise.
 */
namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public static class ExitCodeExtensions
    {
        public static ExitCode IfNotDryRun(this ExitCode exitCode, UploaderOptions options) =>
            options.DryRun ? ExitCode.Success : exitCode;
    }
}
