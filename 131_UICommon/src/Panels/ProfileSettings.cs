/*
 * Edits one connection profile and can add it as a new entry in a shared list. ShowData must run
 * first: it stores the profile, the list and the adding flag, then copies the profile into the
 * fields and shows either the access ID box or the manual address panel. OK copies the fields back
 * into the same profile object. It then either keeps the typed addresses or replaces the
 * connection data with the result of a blocking web lookup by access ID. Completion is reported
 * through ConnectionPropertiesComplete: true after a save, false on Cancel or the close button.
 */
namespace UICommon.Panels
{
    public partial class ProfileSettings : UserControl
    {
        public delegate void ConnectionPropertiesCompleteDelegate(bool success);
        /// <summary>
        /// Not raised when the access ID lookup fails, so the host keeps the panel open in that
        /// case.
        /// </summary>
        public event ConnectionPropertiesCompleteDelegate? ConnectionPropertiesComplete;

        /// <summary>
        /// Replaced by reference in ShowData, so an added profile appears in the caller's own list.
        /// </summary>
        public List<BOSCommon.Client.Data.ConnectionProfile> ProfileList = [];
        public BOSCommon.Client.Data.ConnectionProfile? CurrentProfile;
        private bool mAddingProfile = false;

        /// <summary>
        /// Resolves the localized strings from the named assembly, loaded when the panel is
        /// constructed.
        /// </summary>
        private readonly System.Resources.ResourceManager mResourceManager = new System.Resources.ResourceManager("ValdaTra.Properties.Localization", System.Reflection.Assembly.Load("ValdaTra"));

        public ProfileSettings()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it writes to controls that method creates.
            Translate();

            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        public void Translate()
        {
            checkBoxManual.Text = mResourceManager.GetString("ManualConfiguration"); 
            labelAccessID.Text = mResourceManager.GetString("AccessID"); 
            labelServerName.Text = mResourceManager.GetString("ServerName");
            labelLocalAddress.Text = mResourceManager.GetString("LocalAddress");
            labelPublicAddress.Text = mResourceManager.GetString("PublicAddress");
            linkLabelFind.Text = mResourceManager.GetString("Find");
            labelUserName.Text = mResourceManager.GetString("Username");
            labelPassword.Text = mResourceManager.GetString("Password");
            cmButtonOK.Text = mResourceManager.GetString("OK");
            cmButtonCancel.Text = mResourceManager.GetString("Cancel");
            cmButtonKeyboard.Text = mResourceManager.GetString("Keyboard");
            checkBoxRememberMe.Text = mResourceManager.GetString("RememberMe");


        }



        /// <summary>
        /// The adding flag only affects the title and whether OK appends the profile. Fields are
        /// filled from the profile in both modes.
        /// </summary>
        public void ShowData(UICommon.Common.IConnectionPanelHost host, BOSCommon.Client.Data.ConnectionProfile profile, List<BOSCommon.Client.Data.ConnectionProfile> profileList, bool addingProfile)
        {
            mAddingProfile = addingProfile;
            CurrentProfile = profile;
            ProfileList = profileList;


            if (mAddingProfile)
            {
                panelMore.Visible = false;
                labelTitle.Text = mResourceManager.GetString("Add");
            }
            else
            {
                labelTitle.Text = profile.Name;
            }


            // CheckedChanged fires only when this value actually changes, so the visibility is
            // also set explicitly just below.
            checkBoxManual.Checked = CurrentProfile.Manual;
            if (CurrentProfile.Manual)
            {
                labelAccessID.Visible = textBoxAccessID.Visible = false;
                panelMore.Visible = true;
            }
            else
            {
                labelAccessID.Visible = textBoxAccessID.Visible = true;
                panelMore.Visible = false;
            }


            textBoxAccessID.Text = CurrentProfile.AccessID;
            textBoxServerName.Text = CurrentProfile.Name;
            textBoxLocalAddress.Text = CurrentProfile.LocalAddress;
            textBoxPublicAddress.Text = CurrentProfile.PublicAddress;
            textBoxUserName.Text = CurrentProfile.UserName;
            textBoxPassword.Text = CurrentProfile.Password;
            checkBoxRememberMe.Checked = CurrentProfile.RememberMe;
        }

        /// <summary>
        /// The user name, password, remember-me and Manual values are written before the lookup. A
        /// failed lookup therefore leaves those edits on CurrentProfile even though nothing is
        /// added and no event fires.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            CurrentProfile.Manual = checkBoxManual.Checked;

            CurrentProfile.UserName = textBoxUserName.Text;
            CurrentProfile.Password = textBoxPassword.Text;
            CurrentProfile.RememberMe = checkBoxRememberMe.Checked;

            if (CurrentProfile.Manual)
            {
                CurrentProfile.Name = textBoxServerName.Text;
                CurrentProfile.LocalAddress = AppendPrefix(textBoxLocalAddress.Text);
                CurrentProfile.PublicAddress = AppendPrefix(textBoxPublicAddress.Text);
            }
            else
            {
                try
                {
                    // A five-second timeout bounds how long the synchronous wait below can freeze
                    // the UI thread.
                    using var c = new System.Net.Http.HttpClient()
                    {
                        BaseAddress = new Uri(BOSCommon.Helpers.BOSUrls.APIUrl + "api/bosclient/"),
                        Timeout = new TimeSpan(0, 0, 0, 5),
                    };

                    // GetAsync does not throw on an error status, so the body is read and
                    // deserialized anyway. Any exception in the network call, the parsing or
                    // Update lands in the catch.
                    var response = c.GetAsync("GetController?accessId=" + textBoxAccessID.Text).GetAwaiter().GetResult();
                    var json = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    var controller = (BOSCommon.Cloud.Controllers2?)BOSCommon.Helpers.Serialization.JSSer.Deserialize(json, typeof(BOSCommon.Cloud.Controllers2));

                    CurrentProfile.Update(controller);
                }
                catch (Exception)
                {
                    MessageBox.Show(mResourceManager.GetString("AccessIDNotFound"));
                    return;
                }
            }

            // When editing, the profile passed to ShowData was changed in place, so nothing is
            // added.
            if (mAddingProfile)
            {
                ProfileList.Add(CurrentProfile);
            }

            ConnectionPropertiesComplete?.Invoke(true);
        }

        private string AppendPrefix(string source)
        {
            if (string.IsNullOrEmpty(source))
                return string.Empty;

            string _source = source;
            if (!_source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !_source.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                //we need a protocol to connect
                _source = "https://" + source;
            }
            if (!_source.EndsWith("/"))
                _source += "/";

            return _source;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ConnectionPropertiesComplete?.Invoke(false);
        }


        /// <summary>
        /// Focusing the box wipes the shown password, so OK afterwards saves whatever was typed,
        /// even nothing.
        /// </summary>
        private void textBoxPassword_Enter(object sender, EventArgs e)
        {
            textBoxPassword.Text = "";
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            using var f = new ServerFindForm();
            f.ShowDialog();


            if(f.DialogResult == DialogResult.OK)
            {
                textBoxServerName.Text = f.SelectedLocation;
                textBoxLocalAddress.Text = "https://" + f.SelectedIP + "/";
            }
        }

        private void cmButtonKeyboard_Click(object sender, EventArgs e)
        {
            UICommon.Helpers.OnScreenKeyboard.ShowOsk();
        }

        private void ProfileSettings_SizeChanged(object sender, EventArgs e)
        {
            // Recomputes the size of the inner frame from panelMain's current dimensions on every
            // resize.
            UICommon.Helpers.FrameSizeClass.SetPanelSize(panelMain.Width, panelMain.Height, panel2);
        }

        /// <summary>
        /// Unlike ShowData, this also toggles panelMore.Enabled alongside its visibility.
        /// </summary>
        private void checkBoxManual_CheckedChanged(object sender, EventArgs e)
        {
            if(checkBoxManual.Checked)
            {
                labelAccessID.Visible = textBoxAccessID.Visible = false;
                panelMore.Enabled = true;
                panelMore.Visible = true;
            }
            else
            {
                labelAccessID.Visible = textBoxAccessID.Visible = true;
                panelMore.Enabled = false;
                panelMore.Visible = false;
            }
        }
    }
}
