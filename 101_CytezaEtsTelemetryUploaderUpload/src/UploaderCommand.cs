/*
 * Shared upload flow for commands that push files from a local directory to a web API.
 * HandleCommandAsync first checks the network, then the directory, then trims old files through
 * the file limiter (except in a dry run). It then uploads each file that matches the subclass's
 * Pattern and deletes it after a success response. Failures are handled per file: each is logged
 * and turned into an ExitCode while the loop moves on to the next file. In a dry run nothing is
 * uploaded, erased or deleted, and network problems report Success. TSelf only sets the logger's
 * type.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security;
using System.Threading.Tasks;

using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Uploader.UploaderProcess.WebApi;

using Microsoft.Extensions.Logging;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    /// <summary>
    ///     A template class providing common logic for metrics and error logs commands.
    /// </summary>
    /// <typeparam name="TApiClient">The concrete <see cref="ISnapshotUploadApi" /></typeparam>
    /// <typeparam name="TSelf">
    ///     The type of the descendant of this class. i.e.: class Foo : <see cref="UploaderCommand{TApiClient,TSelf}"/> would
    ///     be written <code>class Foo : UploaderCommand&lt;IFooApi, Foo&gt;</code>
    /// </typeparam>
    public abstract class UploaderCommand<TApiClient, TSelf> : IUploaderCommand
        where TApiClient: class, ISnapshotUploadApi
        where TSelf : UploaderCommand<TApiClient, TSelf>
    {
        public const string DefaultLocalServiceUri = "http://localhost:8090/api/";
        public const string DefaultMetricsDirectory = @"C:\ProgramData\CYTEZA\ETS6\metrics";

        protected UploaderCommand(string name, string description, TApiClient apiClient,
                                INetworkInformationProvider networkInformationProvider,
                                IFileLimiterService fileLimiterService, ILogger<TSelf> logger)
        {
            ApiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
            NetworkInformationProvider = networkInformationProvider ?? throw new ArgumentNullException(nameof(networkInformationProvider));
            FileLimiterService = fileLimiterService ?? throw new ArgumentNullException(nameof(fileLimiterService));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        protected TApiClient ApiClient { get; }

        protected IFileLimiterService FileLimiterService { get; }

        protected ILogger<TSelf> Logger { get; }

        protected INetworkInformationProvider NetworkInformationProvider { get; }
        /// <summary>
        /// A file search pattern. The same value goes to both the file limiter and GetFiles, so
        /// trimming and uploading act on the same set of files.
        /// </summary>
        protected abstract string Pattern { get; }

        public virtual async Task<ExitCode> HandleCommandAsync(UploaderOptions options)
        {
            if (options == null) {throw new ArgumentNullException(nameof(options));}

            Logger.LogTrace("Uploading \"{Pattern}\" with {Options}", Pattern, options);

            // The network is checked first, so an unusable network returns before the directory is
            // even inspected.
            var networkProblem = CheckNetworkAvailability(options);
            if (networkProblem != null) { return networkProblem.Value; }

            var sourceDirectoryProblem = CheckDirectoryExists(options);
            if (sourceDirectoryProblem != null) { return sourceDirectoryProblem.Value; }

            if (!options.DryRun)
            {
                // Runs the synchronous deletion on the thread pool before uploading, so only the
                // newest matching files are left for the upload.
                await Task.Run(() => FileLimiterService.EraseOldFilesOverLimit(options.Input, Pattern)).ConfigureAwait(false);
            }

            return await UploadFilesFromDirectoryAsync(options).ConfigureAwait(false);
        }

        protected ExitCode? CheckDirectoryExists(UploaderOptions options)
        {
            if (options == null) { throw new ArgumentNullException(nameof(options)); }

            // Input is not null-checked here; options built by a valid CliParser always carry one.
            var directory = options.Input;
            if (directory.Exists)
            {
                return null;
            }
            Logger.LogInformation("Directory containing files to upload not found in {Directory}", directory);
            return ExitCode.DirectoryNotFound;
        }

        protected ExitCode? CheckNetworkAvailability(UploaderOptions options)
        {
            // Both no internet and an internet connection that is not unlimited give
            // NetworkUnusable. In a dry run IfNotDryRun turns either into Success, and
            // HandleCommandAsync then returns before touching any file.
            if (!NetworkInformationProvider.HasInternet)
            {
                Logger.LogInformation("Network not available, skipping upload");
                return ExitCode.NetworkUnusable.IfNotDryRun(options);
            }

            if (NetworkInformationProvider.IsUnlimitedConnection)
            {
                return null;
            }

            Logger.LogInformation("Unlimited network not available, skipping upload");
            return ExitCode.NetworkUnusable.IfNotDryRun(options);
        }

        protected async Task<ExitCode> UploadFilesFromDirectoryAsync(UploaderOptions options)
        {
            if (options == null) { throw new ArgumentNullException(nameof(options)); }

            // The file list is taken once; files that appear after this point wait for a later
            // run.
            var files = options.Input.GetFiles(Pattern);
            // Stays null until a file fails, and each failure overwrites it, so the last failure
            // wins. For example, an HTTP error on file 1 followed by access denied on file 2 gives
            // UnauthorizedAccessException.
            ExitCode? result = null;
            foreach (var file in files)
            {
                try
                {
                    HttpResponseMessage response = null;
                    try
                    {
                        // The read stream is closed before the response is checked, so it no
                        // longer holds the file when Delete runs.
                        using (var fileReadStream = file.OpenRead())
                        {
                            Logger.LogTrace("attempting to upload {File}", file);

                            // A dry run fakes a 200 response, so the rest of the loop follows the
                            // same path as a real success.
                            response = options.DryRun
                                ? new HttpResponseMessage(HttpStatusCode.OK)
                                : await ApiClient.UploadSnapshot(fileReadStream, options.Host).ConfigureAwait(false);
                        }
                        // A non-success response leaves the file in place for a later run;
                        // continue still runs the finally block.
                        if (!response.IsSuccessStatusCode)
                        {
                            Logger.LogError("got error response: {Res}", response);
                            result = ExitCode.UploadErrors;
                            continue;
                        }
                    }
                    finally
                    {
                        // Disposes the response on every path. It is still null if opening the
                        // file or the upload threw.
                        response?.Dispose();
                    }
                    if (!options.DryRun)
                    {
                        Logger.LogInformation("deleting file {File}", file);
                        // A file is deleted only after its upload got a success response.
                        file.Delete();
                    }
                    else
                    {
                        Logger.LogDebug("pretending to delete {File}", file);
                    }
                }
                catch (SecurityException ex)
                {
                    // Each catch records a code for this file only, and the loop continues with
                    // the next file.
                    Logger.LogError(ex, "SecurityException occurred");
                    result = ExitCode.SecurityException;
                }
                catch (UnauthorizedAccessException)
                {
                    Logger.LogError("Unauthorized to open file {File}", file);
                    result = ExitCode.UnauthorizedAccessException;
                }
                catch (HttpRequestException ex)
                {
                    var message = ex.Message;
                    // Only the exception's message is logged here, unlike the other handlers,
                    // which pass the exception itself.
                    Logger.LogWarning("HttpRequest failed due to an exception ({Message})", message);
                    result = ExitCode.HttpException;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Unknown Error occurred");
                    result = ExitCode.UnknownError;
                }
            }
            // Success means no file failed, which includes the case where no file matched the
            // pattern.
            return result ?? ExitCode.Success;
        }
    }
}
