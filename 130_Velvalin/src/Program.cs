/*
 * Entry point of the converter. It turns positional command-line arguments into process-wide paths
 * and settings, then reads the project file, prepares, validates and writes the output, records a
 * status file, and runs an optional batch hook. Configure must run before Process, because every
 * path Process uses stays empty until then; the static constructor only makes most of them
 * non-null. Failures are reported through Logger and through distinct process exit codes, and
 * Logger is disposed whenever Main ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using Velvalin.Datatypes;
using Velvalin.OutputFiles;

namespace Velvalin
{
    internal static class Program
    {
        //
        // Constants
        //
        internal const string HSUploadFolder = @"\hsupload\quad";
        internal const string XamlCommonIconsArchive = "icons.xaml.zip";
        internal const string IconsArchive = "icons";
        internal const string IconsArchiveExtension = ".zip";
        internal const string XamlComponentsArchive = "components.xaml.zip";

        /// <summary>
        /// Names the environment variable that may point to a batch file run after conversion.
        /// </summary>
        private const string PostConversionScript = "QCPostConversionScript";

        private const string DEBUG_ConfigPath = @"..\..\config_net\bin\Debug\config.exe";

        /// <summary>
        /// This file name is placed in PublicDir to form InfoFile.
        /// </summary>
        private const string UploadInfoFile = "qcfiles.txt";

        internal const string PublicDirPart = @"hsupload\quad\public\";
        internal const string OptDirPart = @"hsupload\";
        internal const string NodeScripts = @"hsupload\quad\scripts";

        public const string HomeserverReplacementString = "%homeserverip%";

        public const string WhiteDesignPrefix = "w.";

        public const string IosSuffix2x = "@2x";
        public const string IosSuffix3x = "@3x";

        public const string WebIcons = "webicons";
        public const string PublicIcons = "icons";

        //
        // Static Constructors
        //
        static Program()
        {
            // These are the defaults used when fewer than three arguments are given: version 400,
            // Submit mode and empty paths. PluginInstancePath, WebIconPath, HsfswebMetaFile,
            // LanguageCode, HomeServerIP, PublicDir and InfoFile stay null.
            HSUpload = string.Empty;
            HSVersion = "400";
            Mode = Mode.Submit;
            Hs3File = string.Empty;
            ProjectFile = string.Empty;
            ProjectPath = string.Empty;
            OutputPath = string.Empty;
            QuadPath = string.Empty;
            SettingsPath = string.Empty;
            ClientPath = string.Empty;
            PublicPath = string.Empty;
            WidgetPath = string.Empty;
            PluginPath = string.Empty;
            TemplatePath = string.Empty;
            NodeScriptFolder = string.Empty;
            HsClientAppFolder = string.Empty;
        }

        //
        // Static Properties
        //
        internal static string Name
        {
            get
            {
                // Name and Version both come from the executing assembly's metadata; Version is
                // the four-field form such as 1.2.3.4.
                return ProjectInfo.Current.Name;
            }
        }

        internal static string Version
        {
            get
            {
                return ProjectInfo.Current.FullVersion;
            }
        }

        internal static string HSUpload
        {
            get;
            private set;
        }

        internal static string HSVersion
        {
            get;
            private set;
        }

        internal static Mode Mode
        {
            get;
            private set;
        }

        internal static string Hs3File
        {
            get;
            private set;
        }

        internal static string ProjectFile
        {
            get;
            private set;
        }

        internal static string ProjectPath
        {
            get;
            private set;
        }

        internal static string PluginInstancePath
        {
            get;
            private set;
        }

        internal static string OutputPath
        {
            get;
            private set;
        }

        internal static string QuadPath // quad/
        {
            get;
            private set;
        }

        internal static string ClientPath // client/
        {
            get;
            private set;
        }

        internal static string WidgetPath // client/scripts/hsfsweb/widgets/
        {
            get;
            private set;
        }

        internal static string WebIconPath // quad/client/webicons/
        {
            get;
            private set;
        }

        internal static string HsfswebMetaFile // client/scripts/hsfsweb/meta.dat
        {
            get;
            private set;
        }

        internal static string PublicPath
        {
            get;
            private set;
        }

        internal static string PluginPath // plugins/
        {
            get;
            private set;
        }

        internal static string TemplatePath // templates/
        {
            get;
            private set;
        }

        internal static string NodeScriptFolder
        {
            get;
            private set;
        }


        internal static string HsClientAppFolder
        {
            get;
            private set;
        }

        internal static string SettingsPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Sprachkürzel laut ISO-639-1 bzw. IETF BCP 47.
        /// </summary>
        /// <example>"en-US", "de-DE", ...</example>
        /// <seealso cref="https://msdn.microsoft.com/library/system.globalization.cultureinfo(v=vs.110).aspx" />
        public static string LanguageCode
        {
            get;
            private set;
        }

        /// <remarks>
        /// Case is insensitive.
        /// </remarks>
        public static bool IgnorePasswordPolicy
        {
            get;
            private set;
        }

        public static string HomeServerIP
        {
            get;
            private set;
        }

        //
        // Components
        //
        public static string PublicDir
        {
            get;
            private set;
        }

        public static string InfoFile
        {
            get;
            private set;
        }

        //
        // Methods
        //
        private static void Main(string[] args)
        {
            try
            {
                Configure(args);
                Process();
            }
            finally
            {
                // This runs even if Configure or Process throws, so buffered log text is flushed
                // to disk.
                Logger.Dispose();
            }
        }

        private static void Configure(string[] args)
        {
            try
            {
                // Arguments are positional: 0 is the HS version, 1 the mode and 2 the .hs3 file,
                // then optionally 3 the output folder, 4 the settings and log folder, 5 the
                // language code and 6 the password-policy flag. With fewer than three, nothing is
                // configured and Logger is never initialised, so later log calls write no file.
                if (args != null && args.Length > 2)
                {
                    HSVersion = args[0];
                    Hs3File = args[2];

                    Mode mode = Mode.Check;
                    // Mode names match case-insensitively, and an unknown name keeps the default
                    // Submit.
                    if (Enum.TryParse<Mode>(args[1], true, out mode))
                    {
                        Mode = mode;
                    }

                    /**
                     * Pfad für die Logger-Logs (optional).
                     **/
                    string logFileFolder = string.Empty;
                    if (args.Length > 4)
                    {
                        // SettingsPath keeps the given text even when the folder does not exist;
                        // only the log location falls back.
                        SettingsPath = logFileFolder = args[4];
                    }
                    // With an empty folder the log files are plain file names, resolved against
                    // the current working directory.
                    logFileFolder = Directory.Exists(logFileFolder) ? logFileFolder : string.Empty;
                    string errName = "transfer_log_error.txt";
                    string infoName = "transfer_log_info.txt";
                    Logger.Init(Path.Combine(logFileFolder, errName), Path.Combine(logFileFolder, infoName));

                    if (args.Length > 6)
                    {
                        /**
                         * Ignoriert die Passwort-Richtlinie.
                         **/
                        bool ipp = false;
                        // Accepts true or false in any case, otherwise an integer where only 1
                        // means true. "TRUE" and "1" enable it, while "0", "2" or "yes" do not.
                        if (bool.TryParse(args[6], out ipp) == false)
                        {
                            int ipp1 = 0;
                            if (int.TryParse(args[6], out ipp1))
                            {
                                ipp = (ipp1 == 1);
                            }
                        }
                        IgnorePasswordPolicy = ipp;
                    }

                    if (args.Length > 5)
                    {
                        /**
                         * Sprachkürzel laut [ISO-639-1].
                         * Wird normalerweise von hs_setup.exe übergeben, geht jedoch auch bei direktem Aufruf im CLI-
                         * Modus, solange es konvertierbar ist.
                         **/
                        LanguageCode = args[5];
                    }

                    /**
                     * Pfad zum WebApp-Ausgabeverzeichnis (optional).
                     **/
                    string quadPath = string.Empty;
                    if (args.Length > 3)
                    {
                        quadPath = args[3];
                    }
                    else
                    {
                        // Without an explicit path the output goes two levels above the working
                        // directory: running in C:\a\b\c gives C:\a\quad.
                        quadPath = Directory.GetParent(Environment.CurrentDirectory).Parent.FullName;
                        quadPath = Path.Combine(quadPath, "quad");
                    }
                    QuadPath = quadPath;

                    /**
                     * Dateipfade.
                     **/
                    OutputPath = Path.Combine(Path.GetDirectoryName(Hs3File), Path.GetFileNameWithoutExtension(Hs3File));
                    ProjectPath = Path.Combine(OutputPath, "quadconfig");
                    PluginInstancePath = Path.Combine(ProjectPath, "plugins");
                    ProjectFile = Path.Combine(ProjectPath, "project.xml");
                    ClientPath = Path.Combine(quadPath, "client");
                    PublicPath = Path.Combine(quadPath, "public");
                    PluginPath = Path.Combine(quadPath, "plugins");
                    TemplatePath = Path.Combine(quadPath, "templates");
                    NodeScriptFolder = Path.Combine(OutputPath, NodeScripts);
                    HsClientAppFolder = Path.Combine(quadPath, "scripts");
                    HsfswebMetaFile = Path.Combine(HsClientAppFolder, "hsfsweb", "meta.dat");
                    WidgetPath = Path.Combine(QuadPath, "scripts", "hsfsweb", "widgets");
                    WebIconPath = Path.Combine(ClientPath, WebIcons);

                    // PublicDirPart ends with a backslash, so PublicDir does too, and InfoFile
                    // becomes C:\proj\house\hsupload\quad\public\qcfiles.txt in the example above.
                    PublicDir = Path.Combine(OutputPath, PublicDirPart);
                    InfoFile = Path.Combine(PublicDir, UploadInfoFile);

                    /**
                     * Float-Konvention für TEMPLATE.
                     **/
                    if (!TemplatePath.EndsWith("\\"))
                    {
                        // Guarantees a trailing backslash on TemplatePath whatever form the quad
                        // path was given in.
                        TemplatePath += '\\';
                    }

                    /**
                     * Transfer-Pfad auf dem Homeserver
                     **/
                    HSUpload = OutputPath + HSUploadFolder;
                }
            }
            catch (Exception ex)
            {
                // Any configuration error is recorded as fatal, which sets the project status to
                // Errors. Paths not yet assigned keep their earlier values.
                Logger.LogError(ex.ToString(), Logger.ErrorType.Fatal, "kfexc", Logger.ItemType.None, 0L);
            }

            // Runs even after a configuration error, so the arguments and derived paths are logged
            // whenever the info log is open.
            Logger.LogInfo("Arguments:\n" + string.Join("\n", args));
            Logger.LogInfo(
                "QuadPath = " + QuadPath + Environment.NewLine +
                "PluginPath = " + PluginPath + Environment.NewLine +
                "TemplatePath = " + TemplatePath + Environment.NewLine +
                "ProjectFile = " + ProjectFile + Environment.NewLine +
                "Mode = " + Mode + Environment.NewLine +
                "LanguageCode = " + LanguageCode + Environment.NewLine +
                "IgnorePasswordPolicy = " + IgnorePasswordPolicy);
        }

        private static void Process()
        {
            // Without the project file nothing is converted, but the status is still written
            // below.
            if (File.Exists(ProjectFile))
            {
                try
                {
                    // Validate mode skips the external configuration tool; reading, validation and
                    // writing still run.
                    if (Mode != Mode.Validate)
                    {
                        RunQuadConfig();
                    }

                    ConvertProject();
                }
                catch (Exception ex)
                {
                    // Exit code 1 means conversion failed, and 11 means even logging that failure
                    // threw. The status step below can overwrite either with 2 or 21.
                    Environment.ExitCode = 1;
                    try
                    {
                        Velvalin.OutputFiles.Project.GlobalStatus = Velvalin.OutputFiles.Project.Status.Errors;
                        Logger.LogError("Program.ConvertProject error: " + ex, Logger.ErrorType.Fatal, "kfapperror", Logger.ItemType.None, 0L);
                    }
                    catch
                    {
                        Environment.ExitCode = 11;
                    }
                }
            }

            try
            {
                // The status is written whether or not conversion ran or succeeded.
                Project.WriteStatus(OutputPath);
            }
            catch (Exception ex)
            {
                Environment.ExitCode = 2;
                try
                {
                    Logger.LogError("Project.WriteStatus error: " + ex, Logger.ErrorType.Fatal, "kfapperror", Logger.ItemType.None, 0L);
                }
                catch
                {
                    Environment.ExitCode = 21;
                }
            }

            try
            {
                // Any exception from the hook is ignored. It runs after the status is written, so
                // it cannot change the status file.
                ProcessPostConversionHook();
            }
            catch
            {
                // Ignore
            }
        }

        private static void ConvertProject()
        {
            // Template and plugin data are loaded before the project file, and this step is not
            // included in the measured time.
            Reader.Prepare();

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Read returns false only when the file is missing. A parse error is logged inside it
            // and still returns true, so the later steps run on whatever was read.
            if (Reader.Read(ProjectFile))
            {
                Preparer.Prepare();

                Validator.Validate();

                Writer.Write();
            }

            stopwatch.Stop();
            Logger.LogInfo(string.Format("ProcessProject: Time [{0}]", stopwatch.Elapsed));
        }

        private static void RunQuadConfig()
        {
            string configExeSubPath = @"config\config.exe";

            Process configProc = new Process();

            // The tool is looked up in a config folder under the working directory's parent:
            // C:\a\b\c gives C:\a\b\config\config.exe.
            configProc.StartInfo.FileName = Path.Combine(Directory.GetParent(Environment.CurrentDirectory).ToString(), configExeSubPath);

            // Each argument is quoted and the version gets a leading dash, so HSVersion 400 yields
            // "-400" as the first argument.
            configProc.StartInfo.Arguments = "\"-" + HSVersion + "\" \"" + Hs3File + "\" \"" + QuadPath + "\" \"" + SettingsPath + "\"";

            configProc.Start();
            // Blocks until the tool exits, so ConvertProject does not start while it still runs.
            configProc.WaitForExit();
        }

        private static void ProcessPostConversionHook()
        {
            string QCPostConversion = Environment.GetEnvironmentVariable(PostConversionScript);
            if (QCPostConversion != null)
            {
                // Only an existing path ending in lower-case .bat is run; the ending test is
                // case-sensitive, so .BAT is skipped.
                if (QCPostConversion.EndsWith(".bat") && File.Exists(QCPostConversion))
                {
                    try
                    {
                        // The script runs hidden in its own folder and receives the text ">
                        // name.log" as its arguments, where name is the script's file name without
                        // extension.
                        Process cmdProc = new Process()
                        {
                            StartInfo =
                            {
                                FileName = QCPostConversion,
                                Arguments = " > " + Path.GetFileNameWithoutExtension(QCPostConversion) + ".log",
                                WorkingDirectory = Path.GetDirectoryName(QCPostConversion),
                                WindowStyle = ProcessWindowStyle.Hidden,
                            },
                        };

                        cmdProc.Start();
                        // Only IOException is logged below. Other exceptions, such as
                        // InvalidOperationException from setting the priority of an already exited
                        // process, reach Process, which ignores them.
                        cmdProc.PriorityClass = ProcessPriorityClass.AboveNormal;
                        cmdProc.WaitForExit();
                    }
                    catch (IOException ex)
                    {
                        Logger.LogError(typeof(Program).FullName + "." + "ProcessPostConversionHook failure" + ": " + ex.Message, Logger.ErrorType.Fatal, "kfapperror", Logger.ItemType.None, 0L);
                    }
                }
            }
        }
    }
}
