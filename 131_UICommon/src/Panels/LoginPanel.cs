/*
 * Shows one connection profile for sign-in and writes the user's edits back into that same profile
 * object. LoadData must run first, because connecting writes into the stored profile. Connect then
 * raises Reconnect, and Cancel raises LoginComplete. The password box is cleared on its first
 * entry only, which the passwordEdited flag tracks.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using BOSCommon.Client.Data;
using UICommon.Helpers;

namespace UICommon.Panels
{
    public partial class LoginPanel : UserControl
    {
        private ConnectionProfile mCurrentProfile;
        private readonly ResourceManager mResourceManager = new ResourceManager("ValdaTra.Properties.Localization", Assembly.Load("ValdaTra"));

        /// <summary>
        /// Becomes true on the first focus of the password box, so later entries keep the typed
        /// text.
        /// </summary>
        public bool passwordEdited;

        public delegate void LoginCompleteDelegate();
        public delegate void ReconnectDelegate();

        public event LoginCompleteDelegate LoginComplete;
        public event ReconnectDelegate Reconnect;

        public LoginPanel()
        {
            InitializeComponent();
            Translate();
        }

        public void Translate()
        {
            cmButtonKeyboard.Text = mResourceManager.GetString("Keyboard");
            labelUserName.Text = mResourceManager.GetString("Username");
            labelPassword.Text = mResourceManager.GetString("Password");
            cmButtonConnect.Text = mResourceManager.GetString("Connect");
            cmButtonCancel.Text = mResourceManager.GetString("Cancel");
            checkBoxRememberMe.Text = mResourceManager.GetString("RememberMe");
        }

        public void LoadData(ConnectionProfile selectedProfile)
        {
            // If any step throws, the rest of the load is skipped without notice.
            try
            {
                mCurrentProfile = selectedProfile;
                userNameText.Text = mCurrentProfile.UserName;
                passwordText.Text = mCurrentProfile.Password;
                labelProfileName.Text = mCurrentProfile.Name;
                
                // Focus goes to the first empty field: with no user name, the name box gets focus;
                // with a name but no password, the password box does.
                if (mCurrentProfile.UserName == "")
                {
                    userNameText.Focus();
                }
                else if (passwordText.Text == "")
                {
                    passwordText.Focus();
                }

                checkBoxRememberMe.Checked = mCurrentProfile.RememberMe;
            }
            catch (Exception){}
        }

        private void passwordText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking the key handled stops further processing of Enter, and the call then
                // follows the same path as the Connect button.
                e.Handled = true;
                buttonConnect_Click(this, null);
            }
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // The caller's own profile instance is changed, so the Reconnect handler can read the
            // new values from it.
            mCurrentProfile.UserName = userNameText.Text;
            mCurrentProfile.Password = passwordText.Text;
            mCurrentProfile.RememberMe = checkBoxRememberMe.Checked;
            Reconnect();
        }

        private void passwordText_Enter(object sender, EventArgs e)
        {
            // The first entry clears the loaded password, so the user types a fresh one.
            if (! passwordEdited)
            {
                passwordText.Text = "";
                passwordEdited = true;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            LoginComplete();
        }

        private void cmButtonKeyboard_Click(object sender, EventArgs e)
        {
            OnScreenKeyboard.ShowOsk();
        }

        private void LoginPanel_SizeChanged(object sender, EventArgs e)
        {
            // On each resize, passes the new width and height, with the central frame, to the
            // shared sizing helper.
            FrameSizeClass.SetPanelSize(Width, Height, panel2, null, null, 0);
        }
    }
}
