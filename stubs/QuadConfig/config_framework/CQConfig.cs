// Stand-in for the configurator's plug-in framework: the host services a plug-in reaches through CQConfig.FW.
// Texts and logs go to the configurator's own library (de.cyteza.config_lib: CTranslate.Lng, CLog);
// objects come from the project the host has open (CHsProject.Project).
using de.cyteza.config_lib;
using de.cyteza.config_net;

namespace de.cyteza.config_framework
{
    public sealed class CQConfig
    {
        private static readonly CQConfig fw = new CQConfig();

        private CQConfig()
        {
        }

        public static CQConfig FW
        {
            get { return fw; }
        }

        /// <summary>The text of a "#" key in the configurator's language; the key itself when no text is loaded.</summary>
        public string Translate(string key)
        {
            return CTranslate.Lng.Translate(key);
        }

        public void LogError(string message)
        {
            CLog.Error.Log(message);
        }

        public void LogWarning(string message)
        {
            CLog.Warn.Log(message);
        }

        /// <summary>The object of the home server project with this ID, or null.</summary>
        public CHsBase GetObject(int id)
        {
            return CHsProject.Project == null ? null : CHsProject.Project.GetHs3Item(id) as CHsBase;
        }
    }
}
