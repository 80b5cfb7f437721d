using System;

namespace DorroFen.ClientDevices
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

    /// <summary>A client action: starts a program or opens an address on an Android client.</summary>
    [Serializable]
    public class RunProgram2
    {
        public AndroidProgStartEnable AndroidEnable { get; set; }
        public string AndroidProgramName { get; set; }
        public string AndroidUrl { get; set; }
    }
}
