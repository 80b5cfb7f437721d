/*
 * Command-line options parsed by CommandLineParser. Metadata files and the UI language apply to
 * any run, and the analyze verb adds an input file taken from the first positional argument.
 */
using CommandLine;
namespace Lorvinor.Recorder.RecorderUI
{
    public class Options
    {
        [Option('m', "metadata", Required = false, HelpText = "Specify metadata file(s).")]
        public IEnumerable<string>? Metadata { get; set; }

        [Option('l', "language", Required = false, HelpText = "Specify UI language.")]
        public string? Language { get; set; }
    }

    /// <summary>
    /// The false argument means analyze is not the default verb.
    /// </summary>
    [Verb("analyze", false, HelpText = "Open the analyze panel")]
    public class AnalyzeOptions : Options
    {
        [Value(0)]
        public string? InputFile { get; set; }
    }
}
