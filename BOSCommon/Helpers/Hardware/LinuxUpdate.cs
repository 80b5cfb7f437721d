using static BOSCommon.Helpers.Instance;

namespace BOSCommon.Helpers.Hardware
{
    /// <summary>
    /// Upgrades the packages of the Linux system the server runs on (apt-get), reporting each step to the main
    /// node's LogSystemUpdateMessage and UpdateSystemUpdateProgress functions.
    /// </summary>
    public static class LinuxUpdate
    {
        public static void Start()
        {
            var mainNode = BOSServerInstance.Server?.Configuration?.MainNode;
            void Report(string message, int progress)
            {
                mainNode?.CallFunction("LogSystemUpdateMessage", message);
                mainNode?.CallFunction("UpdateSystemUpdateProgress", progress);
            }

            var steps = new[] { "update", "-y upgrade", "-y autoremove" };
            for (var i = 0; i < steps.Length; i++)
            {
                Report("apt-get " + steps[i], 100 * i / steps.Length);
                try
                {
                    foreach (var line in OS.StartProcessLines("apt-get", steps[i]))
                        mainNode?.CallFunction("LogSystemUpdateMessage", line);
                }
                catch (Exception exception)
                {
                    Report("System update failed: " + exception.Message, 100 * i / steps.Length);
                    return;
                }
            }
            Report("System update finished.", 100);
        }
    }

    /// <summary>The building's System Update setting: the configuration program opens the update panel from it.</summary>
    [Serializable]
    public class LinuxUpdateManager
    {
        public override string ToString() => "Open ->";
    }
}
