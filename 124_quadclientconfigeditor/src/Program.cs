using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Selsatia.Common.L10N;

[assembly: System.Reflection.AssemblyVersion("5.2.0.0")]

namespace quad_client_config_editor
{
    static class Program
    {
        /// <summary>Version of this editor; a config.xml of an older version is saved with this one.</summary>
        internal static readonly Version Version = typeof(Program).Assembly.GetName().Version;
        /// <summary>Up to version 5.1 the login password is stored plain; later versions store it base64 encoded.</summary>
        internal static readonly Version Version51 = new Version(5, 1);

        /// <summary>
        /// Arguments: [config.xml] [/starter]; /starter locks the home server address and port.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string appPath = Path.GetDirectoryName(Application.ExecutablePath);
            string file = args.Length > 0 ? args[0] : Path.Combine(appPath, "config.xml");
            Form1.starter = args.Length > 1 && args[1] == "/starter";

            CTranslate._langCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            CTranslate.readTransData(Path.Combine(appPath, "language.xml"));
            CultureProxy.LoadAvailableCultures(Path.Combine(appPath, "cultures.xml"));

            Form1.config = new CConfig_xml(CultureInfo.CurrentUICulture.Name);
            Form1.config.readFile(file);
            Application.Run(new Form1());
        }
    }
}
