namespace BOSCommon.Data
{
    /// <summary>The updates the server offers (the building's Updates setting).</summary>
    [Serializable]
    public class Updates
    {
        /// <summary>The newest version available; empty when the server is up to date.</summary>
        public string Update { get; set; } = string.Empty;

        public override string ToString() => string.IsNullOrEmpty(Update) ? "Up to date" : Update;
    }

    /// <summary>The server's answer to an update check.</summary>
    [Serializable]
    public class UpdateData
    {
        /// <summary>The newest version available; empty when there is none.</summary>
        public string Update { get; set; } = string.Empty;
    }
}
