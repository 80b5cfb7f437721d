using System.Reflection;
using BOSCommon.Interfaces;
using BOSCommon.Server.Project.Common;

namespace BOSCommon.Helpers
{
    /// <summary>The server running in this process, and what it was installed as.</summary>
    public static class Instance
    {
        /// <summary>The server in this process (set by the server when it starts), and the tree's translator (set by the Translations node).</summary>
        public static class BOSServerInstance
        {
            public static IBOSServer Server { get; set; }
            public static IConfigurationTranslator Translator { get; set; }
        }

        public static class AssemblyInfo
        {
            /// <summary>The version of the installed server (the program that runs, else this library).</summary>
            public static string GetInstalledVersion() =>
                (Assembly.GetEntryAssembly() ?? typeof(AssemblyInfo).Assembly).GetName().Version.ToString();
        }
    }
}
