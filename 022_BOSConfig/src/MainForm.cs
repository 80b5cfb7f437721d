/*
 * Hosts a Windows Forms window that swaps between a connection panel and a configuration panel.
 * The constructor sets the application data folder, loads settings, reads command-line switches
 * and may decode a base64 JSON profile. On Load the connection panel is built and, when a profile
 * came from the arguments, it connects at once. ConnectTo replaces the controls with a ConfigPanel
 * and logs in, and CloseConnection disposes that panel and restores the connection panel. Settings
 * round-trip through one binary file, so ApplicationDataPath must be set before LoadSettings or
 * SaveSettings run.
 */
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using BOSCommon.Client.Data;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Protocol;
using BOSConfig.Editors.Common.Config.Helpers;
using BOSConfig.Helpers;
using BOSConfig.Panels;
using UICommon.Common;
using UICommon.Panels;
using ConfigurationHelper = BOSCommon.Helpers.ConfigurationHelper;

namespace BOSConfig {
    public class MainForm : Form, IConfigMain, IConnectionPanelHost {
        public ConfigPanel ConfigPanel;
        private ConnectionProfile  mArgsProfile;
        private ConfigSettings     mAppSettings;
        private ConnectionPanel    mainPanel1;
        private System.ComponentModel.IContainer components;
        private UserControl        panel;
        private ToolStripSeparator toolStripSeparator1;

        public ConnectionPanel ConnectionPanel => mainPanel1;

        public MainForm(params string[] args) {
            // Plugin configuration loads on a thread-pool task that is not awaited, so
            // construction continues while it runs.
            Task.Run(() => NamespaceBrowser.LoadPluginsConfig());


            // LoadSettings builds its file path from this value, so it must be assigned first.
            ApplicationDataPath = AssemblyInfo.GetApplicationDataPath();
            if(!Directory.Exists(ApplicationDataPath))
                Directory.CreateDirectory(ApplicationDataPath);

            InitializeComponent();

            LoadSettings();
            if(args.Contains("-development"))
                Development.InDevelopment = true;
            if(args.Contains("-local"))
                Development.LocalCloud = true;
            if(args.Contains("-reconnect"))
                Reconnect = true;
            // Only the first argument starting with "-profile:" counts; the text after the prefix
            // is read as base64 of UTF-8 JSON describing a ConnectionProfile.
            var profileArg = args.FirstOrDefault(x => x.StartsWith("-profile:"));
            if(!string.IsNullOrEmpty(profileArg)) {
                var value = profileArg["-profile:".Length..];
                // Bad base64 or JSON is swallowed and leaves mArgsProfile null, so ConfigForm_Load
                // then skips the automatic connect.
                try {
                    var json = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                    mArgsProfile = Serialization.JSSer.Deserialize<ConnectionProfile>(json);
                }
                catch(Exception) {
                }
            }

            // This runs after InitializeComponent, so stored bounds override the designer's
            // default size.
            AppDataStorage.ApplyFormBounds(this);
        }

        public ConnectionProfile CurrentProfile { get; set; }

        public                          bool           Reconnect { get; set; }
        public                          ConfigSettings AppSettings { get =>  mAppSettings; set => mAppSettings = value; }
        protected         string         ApplicationDataPath { get; set; }

        public string Type => "BOSConfig";

        public void LoadSettings() {
            try {
                BinaryFormatter bf;
                // This is the same file SaveSettings writes; when it is absent, defaults are used.
                if(File.Exists(ApplicationDataPath + "\\BOSConfigSettings.bin")) {
                    WaitFile.WaitForFile(ApplicationDataPath + "\\BOSConfigSettings.bin");

                    using(Stream openFile = File.OpenRead(ApplicationDataPath + "\\BOSConfigSettings.bin")) {
                        bf = new BinaryFormatter {
                            SurrogateSelector = ConfigurationHelper.SurrogateSelector,
                            TypeFormat        = System.Runtime.Serialization.Formatters.FormatterTypeStyle.TypesWhenNeeded,
                            FilterLevel       = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low,
                        };
                        // Any read, format or cast failure lands in the catch below, which also
                        // falls back to a fresh ConfigSettings, so this method does not throw.
                        AppSettings = (ConfigSettings)bf.Deserialize(openFile);
                    }
                }
                else {
                    AppSettings = new ConfigSettings();
                }
            }
            catch(Exception) {
                AppSettings = new ConfigSettings();
            }
        }

        private void ConfigForm_Load(object sender, EventArgs e) {
            // The panel is created here, not in the constructor; CloseConnection adds this same
            // instance back, so it depends on Load having run first.
            mainPanel1 = new ConnectionPanel();
            mainPanel1.ShowData(this);
            mainPanel1.Size = ClientSize;
            mainPanel1.Dock = DockStyle.Fill;

            Controls.Add(mainPanel1);

            // A profile passed on the command line triggers an immediate connection, skipping
            // manual selection.
            if(mArgsProfile != null) {
                mainPanel1.Connect(mArgsProfile);
            }
        }

        /// <summary>
        /// Always returns true; clearing Controls first removes the ConfigPanel before it is
        /// disposed, then the connection panel is refreshed through ShowData.
        /// </summary>
        public bool CloseConnection() {
            Text = AssemblyInfo.GetAssemblyTitle();

            Controls.Clear();
            if(ConfigPanel!=null) {
                ConfigPanel.Dispose();
                ConfigPanel = null;
            }
            Controls.Add(mainPanel1);
            mainPanel1.ShowData(this);

            return true;
        }

        /// <summary>
        /// Returns to the connection panel, disposing any ConfigPanel, before closing the form.
        /// </summary>
        public void Update() {
            CloseConnection();
            Close();
        }

        public void ErrorMessage(string message) {
            MessageBox.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ConnectTo(ConnectionProfile currentProfile) {
            // The title shows the profile's string form followed by the assembly title.
            Text = currentProfile + " - " + AssemblyInfo.GetAssemblyTitle();

            // The connection panel is removed but not disposed, so CloseConnection can reuse it.
            Controls.Clear();
            ConfigPanel = new ConfigPanel(this) {
                Size           = ClientSize,
                CurrentProfile = currentProfile,
                Dock = DockStyle.Fill,
            };

            Controls.Add(ConfigPanel);
            // Login runs only after the panel is sized and added to the form.
            ConfigPanel.Login();
        }

        public IConfig IConfigPanel => ConfigPanel;

        public IConnectionPanelForm GetSettingsPanel() {
            return new AppSettingsPanel(this);
        }

        public IConnectionPanelForm GetAboutPanel() {
            return new AboutPanel(this);
        }

        public void SaveSettings() {
            AppDataStorage.SaveFormBounds(this);
            // File.Create overwrites any earlier settings; unlike LoadSettings, errors here reach
            // the caller.
            using(Stream saveFile = File.Create(ApplicationDataPath + "\\BOSConfigSettings.bin")) {
                BinaryFormatter bf = new BinaryFormatter {
                    SurrogateSelector = ConfigurationHelper.SurrogateSelector
                };
                bf.Serialize(saveFile, AppSettings);
            }
        }

        /// <summary>
        /// Gives an open configuration panel its close step, then lets the form close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            ConfigPanel?.ClosePanel();
            e.Cancel = false;
        }

        public void OpenConfigurator(ConnectionProfile profile) {
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            toolStripSeparator1 = new ToolStripSeparator();
            SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(113, 6);
            // 
            // MainForm
            // 
            AllowDrop   = true;
            BackColor   = SystemColors.Window;
            ClientSize  = new Size(806, 483);
            Icon        = (Icon)resources.GetObject("$this.Icon");
            Name        = "MainForm";
            Text        = "bOS Configurator";
            WindowState = FormWindowState.Maximized;
            FormClosing += MainForm_FormClosing;
            Load        += ConfigForm_Load;
            ResumeLayout(false);
        }
    }
}
