using System;
using System.IO;
using System.Windows.Forms;

using de.cyteza.config_lib;
using Selsatia.Common.Core;

namespace de.cyteza.config_system
{
    static class Program
    {
        internal static readonly ProjectInfo ProjectInfo = new ProjectInfo(System.Reflection.Assembly.GetExecutingAssembly());

        private const string expertName = "HS+FS Experte";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string mandantId = "000";
            string appPath = Path.GetDirectoryName( Application.ExecutablePath);
            string dataPath = string.Empty;
            string appDataPath = string.Empty;
            string dataLocalAppDataPath = string.Empty;
            string systemConfigFileName = string.Empty;

            string[] args = System.Environment.GetCommandLineArgs();

            if ( args != null && args.Length >= 3)
            {
                //0. Applikationspfad, mandantId, Datenpfad
                int mid;
                if (int.TryParse(args[1], out mid)) { CConfig.ExpVersion = mid; }

                mandantId = args[1];
                dataPath = args[2];
            }
            if (args.Length >= 4)
            {
                CConfig.SystemStartNode = args[3];
            }
            if (args.Length >= 5)
            {
                appDataPath = args[4];
            }
            else
            {
                //Auslesen über Verzeichnis
                string[] splittedValues = dataPath.Length > 0 ? dataPath.Substring(Environment.GetEnvironmentVariable("PUBLIC").Length).Split(Path.DirectorySeparatorChar) : new string[0];
                if (splittedValues.Length > 3)
                {
                    dataLocalAppDataPath = splittedValues[2];
                    systemConfigFileName = splittedValues[3];
                }

                appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(dataLocalAppDataPath, systemConfigFileName));
                if (!Directory.Exists(appDataPath)) { appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), systemConfigFileName); }
            }
            CConfig.readConfigData( Path.Combine(appDataPath, "config.xml"));

            if(args.Length >= 6)
            {
                CConfig.LanguageCode = args[5];
            }
            CTranslate.Lng.LanguageCode = CConfig.LanguageCode;
            CTranslate.Lng.Open( Path.Combine(appPath, "language.xml"));
            CLog.Msg.Init( Path.Combine(appDataPath, "info_qcsys.log"));
            CLog.Warn.Init( Path.Combine(appDataPath, "error_qcsys.log"));
            CLog.Error.Init( Path.Combine(appDataPath, "error_qcsys.log"));

            if ( CMutex.Exist( CMutex.CreateKey(mandantId, "QCONFIG")))
            {
                MessageBox.Show( CTranslate.Lng.Translate("#msg.system.config.running"),  CTranslate.Lng.Translate("#msg.error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                CLog.Error.Log("QCSYSTEM: Config is running.");
                Application.Exit();
                return;
            }

            string mutex_key_system = CMutex.CreateKey(mandantId, "QCSYSTEM");
            if ( CMutex.Exist(mutex_key_system))
            {
                MessageBox.Show( CTranslate.Lng.Translate("#msg.system.running"), CTranslate.Lng.Translate("#msg.error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                CLog.Error.Log("QCSYSTEM: App is already running.");
                Application.Exit();
                return;
            }
            CMutex.Create(mutex_key_system);

            if (mandantId.Length == 0 || dataPath.Length == 0)
            {
                Application.Exit();
                return;
            }

            CConfig.AppPath = appPath;
            CConfig.BasePath = dataPath;

            CConfig.ClientPath = Path.Combine(dataPath, "client");
            CConfig.PluginPath = Path.Combine(dataPath, "plugins");
            CConfig.TemplatePath = Path.Combine(dataPath, "templates");
            CLog.Msg.Log("Start - Parameters" + Environment.NewLine + "1: [" + mandantId + "]" + Environment.NewLine + "2: [" + dataPath + "]" + Environment.NewLine + "3: [" + CConfig.SystemStartNode + "]" + Environment.NewLine + "4: [" + appDataPath + "]" + Environment.NewLine + "5: [" + CConfig.LanguageCode + "]");
            Application.Run(new FMain());
        }
    }
}
