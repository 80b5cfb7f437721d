using System;

namespace Cyteza.Ets.PluginInstaller
{
    /// <summary>
    /// One install request and its answer, exchanged with BinaryFormatter over the pipe; a message
    /// without Path ends the session.
    /// </summary>
    [Serializable]
    public class PluginInstallerMessage
    {
        public string Path { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
