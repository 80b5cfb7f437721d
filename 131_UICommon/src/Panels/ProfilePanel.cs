using BOSCommon.Client.Data;
using UICommon.Common;
using UICommon.Controls;
using System.Reflection;
using System.Resources;

namespace UICommon.Panels
{
    /// <summary>
    /// The start panel of the client programs: the stored server profiles (Settings, saved in SettingsPath) with
    /// connect, add, edit, delete, import from the web account, settings and about. Connect raises OnConnect
    /// with SelectedProfile set; a profile without a stored password asks for it first (LoginPanel). Sub-panels
    /// (IConnectionPanelForm) take the panel's place until ClosePanel.
    /// </summary>
    public class ProfilePanel : UserControl
    {
        public delegate void OnConnectDelegate();

        public event OnConnectDelegate OnConnect;

        private readonly ResourceManager mResourceManager = new("ValdaTra.Properties.Localization", Assembly.Load("ValdaTra"));
        private readonly Panel mListPanel = new() { Dock = DockStyle.Fill };
        private readonly ListBox mProfiles = new() { Dock = DockStyle.Fill, IntegralHeight = false, Font = new Font("Arial", 12F) };
        private readonly Panel mButtons = new() { Dock = DockStyle.Bottom, Height = 50 };
        private readonly Panel mTop = new() { Dock = DockStyle.Top, Height = 40, BackColor = Color.FromArgb(180, 220, 220, 220) };
        private readonly Label mTitle = new() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Arial", 12F, FontStyle.Bold) };
        private IConnectionPanelHost mHost;
        private Control mShownPanel;
        private readonly CMButton mSettingsButton;

        public ProfilePanel()
        {
            mTop.Controls.Add(mTitle);
            AddButton(mTop, "About", "LogoC", (_, _) => ShowForm(mHost?.GetAboutPanel()), DockStyle.Right);
            mSettingsButton = AddButton(mTop, "Settings", "Settings", (_, _) => ShowForm(mHost?.GetSettingsPanel()), DockStyle.Right);
            AddButton(mTop, "Import", "Import", (_, _) => ShowForm(new ImportPanel()), DockStyle.Right);
            AddButton(mButtons, "Connect", "Connect", (_, _) => ConnectSelected(), DockStyle.Right);
            AddButton(mButtons, "Delete", "Delete", (_, _) => DeleteSelected(), DockStyle.Left);
            AddButton(mButtons, "Edit", "Edit", (_, _) => EditProfile(SelectedProfile, false), DockStyle.Left);
            AddButton(mButtons, "Add", "Add", (_, _) => EditProfile(new ConnectionProfile(), true), DockStyle.Left);
            mProfiles.DoubleClick += (_, _) => ConnectSelected();
            mListPanel.Controls.Add(mProfiles);
            mListPanel.Controls.Add(mButtons);
            mListPanel.Controls.Add(mTop);
            Controls.Add(mListPanel);
        }

        public bool EnableOffline { get; set; }

        public bool HideSettings { get; set; }

        /// <summary>The stored profiles; loaded from SettingsPath by LoadPanel when not set.</summary>
        public ConnectionSettings Settings { get; set; }

        public string SettingsPath { get; set; } = ConnectionSettings.DefaultPath;

        public ConnectionProfile SelectedProfile => mProfiles.SelectedItem as ConnectionProfile;

        public void LoadPanel(IConnectionPanelHost host)
        {
            mHost = host;
            mSettingsButton.Visible = !HideSettings;
            Settings ??= ConnectionSettings.Load(SettingsPath);
            mTitle.Text = mResourceManager.GetString("Servers");
            RefreshList();
        }

        public void SaveSettings(bool refresh)
        {
            Settings.LastProfile = SelectedProfile?.Name ?? Settings.LastProfile;
            Settings.Save(SettingsPath);
            if (refresh)
                RefreshList();
        }

        /// <summary>Removes a shown sub-panel and shows the profile list again (refreshed when asked).</summary>
        public void ClosePanel(Control panel, bool refresh)
        {
            Controls.Remove(panel);
            if (mShownPanel == panel)
                mShownPanel = null;
            mListPanel.Visible = true;
            if (refresh)
                RefreshList();
        }

        private void RefreshList()
        {
            mProfiles.Items.Clear();
            foreach (var profile in Settings.ProfileList)
                mProfiles.Items.Add(profile);
            var last = Settings.ProfileList.FirstOrDefault(p => p.Name == Settings.LastProfile) ?? Settings.ProfileList.FirstOrDefault();
            if (last != null)
                mProfiles.SelectedItem = last;
        }

        private void ShowForm(IConnectionPanelForm form)
        {
            if (form is not Control control)
                return;
            ShowControl(control);
            form.ShowPanel(this);
        }

        private void ShowControl(Control control)
        {
            if (mShownPanel != null)
                Controls.Remove(mShownPanel);
            mShownPanel = control;
            control.Dock = DockStyle.Fill;
            mListPanel.Visible = false;
            Controls.Add(control);
            control.BringToFront();
        }

        private void EditProfile(ConnectionProfile profile, bool adding)
        {
            if (profile == null)
                return;
            var editor = new ProfileSettings();
            editor.ShowData(mHost, profile, Settings.ProfileList, adding);
            editor.ConnectionPropertiesComplete += saved =>
            {
                if (saved)
                    SaveSettings(false);
                ClosePanel(editor, true);
            };
            ShowControl(editor);
        }

        private void DeleteSelected()
        {
            if (SelectedProfile == null)
                return;
            Settings.ProfileList.Remove(SelectedProfile);
            SaveSettings(true);
        }

        private void ConnectSelected()
        {
            var profile = SelectedProfile;
            if (profile == null)
                return;
            if (profile.RememberMe && !string.IsNullOrEmpty(profile.Password))
            {
                SaveSettings(false);
                OnConnect?.Invoke();
                return;
            }
            var login = new LoginPanel();
            login.LoadData(profile);
            login.LoginComplete += () => ClosePanel(login, false);
            login.Reconnect += () =>
            {
                ClosePanel(login, false);
                SaveSettings(false);
                OnConnect?.Invoke();
            };
            ShowControl(login);
        }

        private CMButton AddButton(Control parent, string textKey, string icon, EventHandler click, DockStyle dock)
        {
            var button = new CMButton
            {
                Text = mResourceManager.GetString(textKey) ?? textKey,
                ImageSvg = icon,
                Dock = dock,
                Width = 110,
                ColorIcon = true,
                AutoTextColor = true,
                BackColor = Color.FromArgb(255, 90, 110, 140),
            };
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }
    }
}
