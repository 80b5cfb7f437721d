/*
 * Recording file formats and the text layout of text recordings. Binary files start with the magic
 * "LRECBIN1" and hold one record per event; text files hold one line per event (a layout per event
 * type, tab-separated by default); XML files hold one Event element per event below Recorder.
 */
namespace Lorvinor.Recorder.Core.Serialization
{
    public enum FileFormat
    {
        Unset = 0,
        Unknown = Unset,
        Binary = 1,
        Text = 2,
        Xml = 3,
    }

    /// <summary>
    /// Layout of text output: a prolog written at the start of each file and one line layout per event type
    /// (see LoggerEvent.Format). The default layouts are the ones a text recording is read back with.
    /// </summary>
    public sealed class TextFormatConfiguration
    {
        public const string DefaultFrameEventFormat = "T\t{L:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.fffK}\t{D}\t{I}";
        public const string DefaultMetaEventFormat = "M\t{L:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.fffK}\t{D}\t{I}";
        public const string DefaultBusloadEventFormat = "L\t{L:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.fffK}\t{D}\t{I}";

        public string Prolog { get; set; }
        public string FrameEventFormat { get; set; }
        public string MetaEventFormat { get; set; }
        public string BusloadEventFormat { get; set; }

        public TextFormatConfiguration Clone() => (TextFormatConfiguration)MemberwiseClone();
    }
}
