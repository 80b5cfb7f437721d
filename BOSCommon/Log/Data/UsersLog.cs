namespace BOSCommon.Log.Data
{
    /// <summary>What a user did in the clients ("Users" table).</summary>
    [Serializable]
    public class UsersLog : LogDataCommon
    {
        public const string TableName = "Users";
        public string User { get; set; }
        public string SourceType { get; set; }
        public string Message { get; set; }
    }

    /// <summary>What an administrator changed in the configuration ("Admin" table).</summary>
    [Serializable]
    public class AdminLog : UsersLog
    {
        public new const string TableName = "Admin";
    }
}
