namespace lanleLor.Utils
{
    public enum MessageLevel
    {
        Information,
        Warning,
        Error
    }

    /// <summary>A message shown to the user with its severity.</summary>
    public class MessageWithLevel
    {
        public string Message { get; set; }

        public MessageLevel MessageLevel { get; set; }

        public override string ToString() => Message;
    }
}
