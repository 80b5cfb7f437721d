namespace BOSCommon.Client.Actions
{
    /// <summary>How an Android client carries out a RunProgram2 action.</summary>
    public enum AndroidProgStartEnable
    {
        False = 0,
        /// <summary>Start the app AndroidProgramName.</summary>
        Enable = 1,
        /// <summary>Open AndroidUrl in the browser.</summary>
        ReturnUrl = 2,
    }

    /// <summary>Starts a program or opens an address on the clients.</summary>
    [Serializable]
    public class RunProgram2
    {
        public AndroidProgStartEnable AndroidEnable { get; set; }
        public string AndroidProgramName { get; set; }
        public string AndroidUrl { get; set; }
    }
}
