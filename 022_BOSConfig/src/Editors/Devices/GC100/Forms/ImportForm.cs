/*
 * Lets the user browse a remote IR code database and import its codes as command nodes under the
 * host node passed to the constructor. The constructor starts the brand fetch on a background
 * thread. After that, each combo box selection fetches the next level: brand to types, type to
 * models, model to function names, and function to one code shown in the text box. Every request
 * goes through Call, a blocking HTTP helper that returns the response body or null. The chosen
 * brand, type, codeset ID and API key are kept in fields that later requests build their paths
 * from, so the levels only work when chosen in order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using BOSCommon.Node.Common;
using RenriLia.GC100;
using RenriLia.GC100.Commands;
using Newtonsoft.Json.Linq;

namespace BOSConfig.Editors.Devices.GC100.Forms
{
    public partial class ImportForm : Form
    {
        /// <summary>
        /// Receives every imported command as a child node, and its Config refreshes the tree
        /// afterwards.
        /// </summary>
        private readonly NodeHost mHost;

        /// <summary>
        /// Set by Login and appended as a query parameter to every later request.
        /// </summary>
        private string mApiKey;
        private string mSelectedBrand;
        private string mType;
        /// <summary>
        /// Parallel to the model names bound to comboBoxModels, so the combo's SelectedIndex picks
        /// the matching model ID.
        /// </summary>
        private List<String> mModelIDs;
        private List<String> mBrandList;
        private List<String> mFunctionList;
        /// <summary>
        /// Blocks a second brand fetch while one is running, for example when the drop-down is
        /// opened during the constructor's background fetch.
        /// </summary>
        private bool mGetBrandsInProcess;
        /// <summary>
        /// Starts false, so the first brand SelectedIndexChanged, such as one raised by the initial
        /// binding, only sets this flag and loads no types.
        /// </summary>
        private bool EnableTypes;
        /// <summary>
        /// ID of the selected model. ShowFunctions and buttonAll_Click set it, and ShowCode reads
        /// it.
        /// </summary>
        private string codeset;

        /// <summary>
        /// Inserted as the first brand entry. Choosing it clears the code and disables both import
        /// buttons.
        /// </summary>
        readonly string mSelectBrandText = "Select a brand";

        public ImportForm(NodeHost host)
        {
            mHost = host;
            InitializeComponent();
              
            // Runs off the UI thread so the dialog can open without waiting for the network;
            // ShowBrands hands control updates back through BeginInvoke.
            Task.Run(ShowBrands);
        }

        /// <summary>
        /// Sends a POST with a UTF-8 JSON body when sendBytes is non-empty, otherwise a GET, and
        /// blocks on each async call. It returns the body on a success status and null on any other
        /// status or exception, with a 30 second timeout. GET callers pass new byte[0].
        /// </summary>
        public string Call(string method, byte[] sendBytes)
        {
            // This check sits outside the try, so it is the only exception Call lets escape.
            if (string.IsNullOrEmpty(method))
            {
                throw new ArgumentException();
            }

            try
            {
                var url = "http://irdbservice.cloudapp.net:8080/api/" + method;

                using (var handler = new HttpClientHandler {UseProxy = false})
                using (var httpClient = new HttpClient(handler) {Timeout = TimeSpan.FromSeconds(30)})
                {
                    if (sendBytes.Length > 0)
                    {
                        using (var byteArrayContent = new ByteArrayContent(sendBytes))
                        {
                            byteArrayContent.Headers.ContentType =
                                new MediaTypeHeaderValue("application/json");
                            byteArrayContent.Headers.ContentType.CharSet = "UTF-8";
                            var postAwaiter = httpClient.PostAsync(url, byteArrayContent).GetAwaiter();
                            var response = postAwaiter.GetResult();
                            // A null result makes the callers' JSON parse throw, which their catch
                            // blocks turn into an error message.
                            return response.IsSuccessStatusCode
                                ? response.Content.ReadAsStringAsync().GetAwaiter().GetResult()
                                : null;
                        }
                    }

                    var getAwaiter = httpClient.GetAsync(url).GetAwaiter();
                    var getResponse = getAwaiter.GetResult();
                    return getResponse.IsSuccessStatusCode
                        ? getResponse.Content.ReadAsStringAsync().GetAwaiter().GetResult()
                        : null;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                return null;
            }
        }

        /// <summary>
        /// Wired to the brand combo's DropDown event. Opening the list retries the fetch after a
        /// failure reset mBrandList to null; otherwise the guard in ShowBrands makes it do nothing.
        /// </summary>
        private void buttonGetBrands_Click(object sender, EventArgs e)
        {
            ShowBrands();
        }

        private void listBoxBrands_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (EnableTypes == false)
            {
                EnableTypes = true;
                return;
            }

            // ShowTypes still runs afterwards; its condition then fails, so it clears the type
            // list.
            if(comboBoxBrands.Text == mSelectBrandText)
            {
                textBoxCode.Text = "";
                buttonSingle.Enabled = false;
                buttonAll.Enabled = false;
            }
            ShowTypes();
        }

        private void listBoxTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowModels();
        }

        private void listBoxModels2_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowFunctions();
        }

        private void listFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowCode();
        }

        /// <summary>
        /// Posts the account email and password as JSON to account/login and keeps Account.ApiKey
        /// from the reply. A null reply makes the parse throw, which the catch in ShowBrands
        /// handles.
        /// </summary>
        private void Login()
        {
            var credentials = new JObject();
            credentials.Add(new JProperty("Email", "YOUR_ACCOUNT_EMAIL"));
            credentials.Add(new JProperty("Password", "YOUR_ACCOUNT_PASSWORD"));

            var body = Encoding.UTF8.GetBytes(credentials.ToString());
            var loginJson = Call("account/login", body);

            var login = JObject.Parse(loginJson);
            mApiKey = (string)login["Account"]["ApiKey"];
        }

        private void ShowBrands()
        {
            try
            {
                if (mBrandList == null && !mGetBrandsInProcess)
                {
                    mGetBrandsInProcess = true;

                    Login();

                    // A non-null list here also keeps the guard closed until the fetch ends.
                    mBrandList = new List<string>();

                    var brandsJson = Call("brands?apikey=" + mApiKey, new byte[0]);
                    var brands = JArray.Parse(brandsJson);

                    var tempList = new List<String>();
                    // The placeholder is index 0, so real brands start at index 1.
                    tempList.Add(mSelectBrandText);

                    foreach (JObject obj in brands)
                    {
                        tempList.Add((string)obj["Name"]);
                    }

                    mBrandList = tempList;
                    mGetBrandsInProcess = false;

                    // Binding and enabling run on the UI thread because this method is started
                    // from Task.Run.
                    comboBoxBrands.BeginInvoke(new Action(() =>
                    {
                        comboBoxBrands.DataSource = mBrandList;
                        comboBoxBrands.Enabled = true;
                        textBoxCode.Enabled = true;
                        comboBoxModels.Enabled = true;
                        comboBoxFunctions.Enabled = true;
                        comboBoxTypes.Enabled = true;
                    }));
                }
            }
            catch (Exception)
            {
                // Uses BeginInvoke when the form has a handle, because this may run on the
                // background thread. Resetting both fields lets a later drop-down retry.
                if (IsHandleCreated)
                    BeginInvoke(new Action(() => MessageBox.Show(this, "Error getting brand list.")));
                else
                    MessageBox.Show("Error getting brand list.");
                mBrandList = null;
                mGetBrandsInProcess = false;
            }
        }

        private void ShowTypes()
        {
            try
            {
                if (comboBoxBrands.SelectedIndex != -1 && comboBoxBrands.Text != mSelectBrandText)
                {
                    mSelectedBrand = (string)comboBoxBrands.SelectedItem;

                    // The brand goes into the URL path, so slashes and ampersands become tokens;
                    // for example "A/V & TV" becomes "AxfslxV xampx TV".
                    if (mSelectedBrand.Contains("/"))
                    {
                        mSelectedBrand = mSelectedBrand.Replace("/", "xfslx");
                    }

                    if (mSelectedBrand.Contains("&"))
                    {
                        mSelectedBrand = mSelectedBrand.Replace("&", "xampx");
                    }

                    var typesJson = Call(
                        "brands/" + mSelectedBrand + "/types?apikey=" + mApiKey, new byte[0]);

                    var types = JArray.Parse(typesJson);

                    var typeList = new List<String>();

                    foreach (JObject obj in types)
                    {
                        typeList.Add((string) obj["Type"]);
                    }

                    comboBoxTypes.DataSource = typeList;

                    // The import buttons are enabled only once a real brand's types have loaded.
                    if (buttonSingle.Enabled == false)
                    {
                        buttonSingle.Enabled = true;    
                    }

                    if (buttonAll.Enabled == false)
                    {
                        buttonAll.Enabled = true;    
                    }
                }
                else
                {
                    comboBoxTypes.DataSource = null;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Error getting type list.");
            }
        }

        private void ShowModels()
        {
            try
            {
                if (comboBoxTypes.SelectedIndex != -1)
                {
                    mType = (string)comboBoxTypes.SelectedItem;

                    // Only slashes are replaced in the type, not ampersands.
                    if (mType.Contains("/"))
                    {
                        mType = mType.Replace("/", "xfslx");
                    }

                    var modelsJson = Call(
                        "brands/" + mSelectedBrand + "/types/" +
                        mType + "/models?apikey=" + mApiKey, new byte[0]);

                    var models = JArray.Parse(modelsJson);

                    var tempList = new List<String>();

                    // Rebuilt in the same loop as the name list, so index i of each list describes
                    // the same model.
                    mModelIDs = new List<String>();

                    foreach (JObject obj in models)
                    {
                        tempList.Add((string) obj["Name"]);
                        mModelIDs.Add((string) obj["ID"]);
                    }

                    comboBoxModels.DataSource = tempList;
                }
                else
                {
                    comboBoxModels.DataSource = null;
                }
            }            
            catch (Exception)
            {
                MessageBox.Show(this, "Error getting model list.");
            }
        }

        private void ShowFunctions()
        {
            try
            {
                if (comboBoxModels.SelectedIndex != -1)
                {
                    // For example, selecting the third model (index 2) uses mModelIDs[2] as the
                    // codeset.
                    codeset = mModelIDs[comboBoxModels.SelectedIndex];

                    var functionsJson = Call(
                        "codesets/" + codeset + "/functions?apikey=" + mApiKey, new byte[0]);

                    var functions = JArray.Parse(functionsJson);

                    var tempList = new List<String>();

                    foreach (JObject obj in functions)
                    {
                        tempList.Add((string) obj["Function"]);
                    }

                    mFunctionList = tempList;
                    comboBoxFunctions.DataSource = mFunctionList;
                }
                else
                {
                    comboBoxFunctions.DataSource = null;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Error getting function list.");
            }
        }

        private void ShowCode()
        {
            try
            {
                if (comboBoxFunctions.SelectedIndex != -1)
                {
                    var selectedFunction = (string)comboBoxFunctions.SelectedItem;

                    if (selectedFunction.Contains("/"))
                    {
                        selectedFunction = selectedFunction.Replace("/", "xfslx");
                    }

                    // Requests the codes with output=direct and shows only the reply's Code1
                    // field.
                    var codeJson = Call(
                        "codesets/" + codeset + "/functions/" +
                        selectedFunction +
                        "/codes?output=direct&apikey=" + mApiKey, new byte[0]);

                    var codeObject = JObject.Parse(codeJson);
                    var code = (string)codeObject["Code1"];
                    textBoxCode.Text = code;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Error getting code.");
            }
        }

        private void AddCommand(string name, string code)
        {
            // Replace removes every occurrence of this prefix; for example
            // "sendir,1:1,1,38000,1,1,..." is stored as "38000,1,1,...".
            if (code.Contains("sendir,1:1,1,"))
            {
                code = code.Replace("sendir,1:1,1,", "");
            }

            bool alreadyAdded = false;

            // Only child nodes whose object type string names the IR device command are checked.
            // Each one with the same name asks separately whether to overwrite, and answering No
            // leaves its code unchanged.
            foreach (NodeHost subNode in mHost.GetNodes())
            {
                if (subNode.NodeObjectType == "RenriLia.GC100.Commands.IRDeviceCommand, RenriLia.GC100")
                {
                    if(subNode.Name == name)
                    {
                        alreadyAdded = true;

                        if (MessageBox.Show(this, "This command allready exists. Do you want to overwrite the command?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            subNode.SetSetting("Code", code, false);
                        }
                    }
                }
            }

            // A new command is created only when no node with that name was found, and it is added
            // as a subnode copy with -1 as the position.
            if (!alreadyAdded)
            {
                var command = new IRDeviceCommand { Code = code };
                var host = new NodeHost(name, command);

                mHost.AddSubnodeCopy(host, -1);
            }
        }

        private void buttonAll_Click(object sender, EventArgs e)
        {
            // Nothing happens until a model is selected.
            if (comboBoxModels.SelectedIndex != -1)
            {
                codeset = mModelIDs[comboBoxModels.SelectedIndex];

                // One request returns the whole codeset; each entry's Function and Code1 go
                // through AddCommand, so every existing name prompts again.
                var codesJson = Call("codesets/" + codeset + "?output=direct&apikey=" + mApiKey,
                    new byte[0]);

                if (codesJson != null)
                {
                    var codes = JArray.Parse(codesJson);

                    foreach (JObject obj in codes)
                    {
                        var function = (string) obj["Function"];
                        var code = (string) obj["Code1"];

                        AddCommand(function, code);
                    }
                }
                else
                {
                    // On failure the dialog stays open and the tree is not refreshed.
                    MessageBox.Show(this, "Error getting codes.");
                    return;
                }

                // Refreshes once after all commands are added, then closes the dialog.
                mHost.Config.RefreshTreeNode(mHost);

                Close();
            }
        }

        private void buttonSingle_Click(object sender, EventArgs e)
        {
            if (comboBoxFunctions.SelectedIndex != -1)
            {
                var name = (string) comboBoxFunctions.SelectedItem;
                var code = textBoxCode.Text;

                AddCommand(name, code);
            }

            // Refreshes even when no function is selected. The dialog stays open so more codes can
            // be imported.
            mHost.Config.RefreshTreeNode(mHost);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
