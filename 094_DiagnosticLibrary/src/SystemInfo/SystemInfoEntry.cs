namespace DiagnosticLibrary.SystemInfo
{
    /// <summary>
    /// One line of the system information export: "Name => Value".
    /// </summary>
    public class SystemInfoEntry
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
