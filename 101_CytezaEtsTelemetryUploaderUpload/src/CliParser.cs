/*
 * Turns the raw argument array into UploaderOptions and a set of UploaderCommands flags, once,
 * inside the constructor, and reports through Valid whether that worked. Positions are fixed:
 * index 0 is the source directory, index 1 the host, an optional "--dry-run" at index 2, and every
 * later token is read as a command name. Any exception thrown while parsing is swallowed and only
 * recorded, so callers must check Valid before they use Options or Commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public sealed class CliParser
    {
        private readonly string[] _args;

        /// <summary>
        ///     Creates a new Instance of this parser with the specified <paramref name="args" />.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="args" /> is <see langword="null" />.</exception>
        public CliParser(string[] args)
        {
            _args = args ?? throw new ArgumentNullException(nameof(args));
            // Parsing runs only here; Options and Commands are not recomputed later.
            ParseArgs();
        }

        /// <summary>
        ///     The commands to execute.
        /// </summary>
        public UploaderCommands Commands { get; private set; }

        /// <summary>
        ///     Gets the parsed options. Might be <see langword="null" />.
        /// </summary>
        public UploaderOptions Options { get; private set; }

        /// <summary>
        ///     <see langword="false" /> if the parser encountered errors, <see langword="true" /> otherwise.
        /// </summary>
        public bool Valid => !_hadErrors && VerifyOptions();

        private bool _hadErrors;

        private void ParseArgs()
        {
            try
            {
                // With fewer than two arguments nothing is parsed, so Options stays null and Valid
                // is false even though _hadErrors was never set.
                if (_args.Length >= 2)
                {
                    var input = ParseSourceDirectory(_args);
                    var host = ParseHostUri(_args);
                    var dryRun = ParseDryRun(_args);
                    // Command tokens start after the dry-run flag when it is present. For example,
                    // ["dir", "host", "--dry-run", "metrics"] skips 3. If index 2 is anything
                    // else, it is treated as a command token.
                    Commands = ParseCommands(_args.Skip(dryRun ? 3 : 2));
                    Options = new UploaderOptions(input, host, dryRun);
                }
            }
            catch (Exception)
            {
                // The exception is discarded; a host string that UriBuilder rejects ends up here.
                _hadErrors = true;
            }
        }

        private static UploaderCommands ParseCommands(IEnumerable<string> args)
        {
            var flags = UploaderCommands.None;
            foreach (var arg in args)
            {
                // Matching ignores case, and tokens that don't parse are skipped without error, so
                // a misspelled command simply drops out.
                if (Enum.TryParse(arg, true, out UploaderCommands command))
                {
                    flags |= command;
                }
            }
            return flags;
        }

        private static DirectoryInfo ParseSourceDirectory(string[] args) => new DirectoryInfo(args[0]);

        private static Uri ParseHostUri(string[] args)
        {
            var uriBuilder = new UriBuilder(args[1]);
            if (!uriBuilder.Path.EndsWith("/"))
            {
                uriBuilder.Path += "/";
            }
            return uriBuilder.Uri;
        }

        private static bool ParseDryRun(string[] args)
        {
            var dryRun = false;
            if (args.Length >= 3)
            {
                // The value is lowered first, so "--DRY-RUN" also counts.
                dryRun = args[2].ToLowerInvariant() == "--dry-run";
            }
            return dryRun;
        }
        private bool VerifyOptions()
        {
            if (Options == null) { return false; }
            // The directory's existence is checked each time Valid is read, not at parse time.
            if (Options.Input == null || !Options.Input.Exists) { return false; }
            if (Options.Host == null) { return false; }
            return true;
        }
    }
}
