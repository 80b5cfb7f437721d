namespace BOSConfig
{
    /// <summary>Members of later .NET versions that the program's files call, for .NET Framework 4.8.</summary>
    internal static class FrameworkExtensions
    {
        public static bool Contains(this string text, string value, StringComparison comparison) => text.IndexOf(value, comparison) >= 0;

        public static bool EndsWith(this string text, char value) => text.Length > 0 && text[text.Length - 1] == value;

        public static Task DisposeAsync(this Stream stream)
        {
            stream.Dispose();
            return Task.CompletedTask;
        }
    }
}
