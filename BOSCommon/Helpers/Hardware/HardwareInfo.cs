namespace BOSCommon.Helpers.Hardware
{
    /// <summary>What the server runs on: the controller model (or a plain computer) and the Linux release.</summary>
    [Serializable]
    public class HardwareInfo
    {
        public enum HardwareTypeEnum
        {
            PC,
            D4i,
            D4iv2,
            ZGW300,
        }

        public HardwareTypeEnum HardwareType { get; set; }

        /// <summary>Major version of the Linux release (0 on other systems).</summary>
        public int LinuxVersion { get; set; }
    }
}
