/*
 * Shows one list row per reference in the package and writes the project object IDs the user links
 * straight into the package's XML attributes. The constructor takes the reference dictionary,
 * translates the captions and fills the table. Then the user links rows one at a time through the
 * object picker, or all at once by name matching. Every link updates the visible row and every
 * attribute stored under that row's key. The caller reads roomname after the dialog closes.
 */
using de.cyteza.config_framework;
using de.cyteza.config_net;
using de.cyteza.config_net.data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace de.cyteza.bundle_plugin
{
    public class ImportForm : Form
    {
        /// <summary>
        /// Keeps this translated default unless OK is clicked while the room text box is not empty.
        /// </summary>
        public string roomname = CTranslate.Instance.Translate("#bundle_imported_functions");

        /// <summary>
        /// Keys are pipe-separated reference descriptors with at least three parts. Values are the
        /// attributes that receive the linked ID. The dictionary is held by reference, so the
        /// caller's XML changes as rows are linked.
        /// </summary>
        Dictionary<string, List<XmlAttribute>> colist;

        private IContainer components;
        private ListView CoListView;
        private ColumnHeader HeaderBezeichnung;
        private ColumnHeader HeaderVerweis;
        private ColumnHeader HeaderCount;
        private Button buttonOK;
        private Button buttonCancel;
        private Label ImportLabel;
        private Button editref_btn;
        private Label room_label;
        private TextBox room_label_box;
        private Button auto_match_button;
        private ToolTip toolTip1;

        public ImportForm(Dictionary<string, List<XmlAttribute>> cos)
        {

            InitializeComponent();

            colist = cos;
            this.Text = CTranslate.Instance.Translate("#bundle_import");
            ImportLabel.Text = CTranslate.Instance.Translate("#bundle_import_label");
            HeaderBezeichnung.Text = CTranslate.Instance.Translate("#bundle_description");
            HeaderCount.Text = CTranslate.Instance.Translate("#bundle_count");
            HeaderVerweis.Text = CTranslate.Instance.Translate("#bundle_references");
            room_label.Text = CTranslate.Instance.Translate("#bundle_import_room_label");
            room_label_box.Text = CTranslate.Instance.Translate("#bundle_imported_functions");

            buttonCancel.Text = CTranslate.Instance.Translate("#bundle_import_cancel");
            buttonOK.Text = CTranslate.Instance.Translate("#bundle_import_ok");

            toolTip1.SetToolTip(auto_match_button, CTranslate.Instance.Translate("#bundle_import_match_tip"));
            toolTip1.SetToolTip(editref_btn, CTranslate.Instance.Translate("#bundle_edit_reference_tip"));

            // Must run after colist is assigned, because the rows are built from it.
            initTable();
        }
        /// <summary>
        /// Each row carries six sub-items: 0 name, 1 attribute count, 2 linked object text, 3 type
        /// text, 4 linked ID, 5 the original key. Only the first three are shown as columns; the
        /// handlers use 3 to choose the object type and 5 to find the attributes again.
        /// </summary>
        private void initTable()
        {
            foreach (KeyValuePair<string, List<XmlAttribute>> kvp in colist)
            {
                string[] s = kvp.Key.Split('|');
                // Keys with fewer than three parts get no row, so their attributes are never
                // linked.
                if (s != null && s.Length >= 3)
                {
                    string name = s[0] ?? "";

                    // Drops the first 14 characters of the third part. For example,
                    // "Light|a|ABCDEFGHIJKLMNCHsScene" gives the name "Light" and the type
                    // "CHsScene". Remove throws if the part is shorter than 14 characters.
                    string type2 = (s[2]).Remove(0, 14) ?? "";

                    ListViewItem item = new ListViewItem(new string[] { name, kvp.Value.Count.ToString(), "", type2, "", kvp.Key });
                    CoListView.Items.Add(item);
                }

            }
        }

        /// <summary>
        /// The edit button's MouseClick is also wired here, so it acts on the selected row just as
        /// a double-click does. MultiSelect is off, so SelectedItems[0] is the only selection.
        /// </summary>
        private void CoListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            if (CoListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = CoListView.SelectedItems[0];

                FSelectObject fso = new FSelectObject();
                try
                {
                    // Picks the picker's tree from the type text by substring. Archive types also
                    // get the "isChild" filter.
                    if (lvi.SubItems[3].Text.Contains("CHsCobject"))
                    {
                        fso.InitTree(new int[] { CHsCobjectEIB.DataType, CHsCobjectInternal.DataType }, 0);
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsArchiv"))
                    {
                        fso.SetFilter("isChild");
                        fso.InitTree(CHsArchive.DataType, 0);
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsCamArchive"))
                    {
                        fso.SetFilter("isChild");
                        fso.InitTree(CHsCamArchive.DataType, 0);
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsMsgArchive"))
                    {
                        fso.SetFilter("isChild");
                        fso.InitTree(CHsMsgArchive.DataType, 0);
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsScene"))
                    {
                        fso.InitTree(CHsScene.DataType, 0);
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsSequence"))
                    {
                        fso.InitTree(CHsSequence.DataType, 0);
                    }
                    else
                    {
                        // An unrecognised type only shows its text; the picker still opens
                        // afterwards.
                        MessageBox.Show(lvi.SubItems[3].Text, "Error should not exist:");
                    }
                    // Nothing changes unless the picker returns OK.
                    if (fso.ShowDialog() == DialogResult.OK)
                    {
                        if (fso.GetResult() != null)
                        {
                            // The result is cast to CHsBase for its ID. Every attribute under this
                            // row's key receives the same ID.
                            lvi.SubItems[2].Text = fso.GetResult().ToString();
                            lvi.SubItems[4].Text = ((CHsBase)fso.GetResult()).ID.ToString();
                            foreach (XmlAttribute xa in colist[lvi.SubItems[5].Text])
                            {
                                xa.Value = ((CHsBase)fso.GetResult()).ID.ToString();
                            }
                        }
                        else
                        {
                            // A null result unlinks the row: both text cells are cleared and the
                            // attributes are set to "0".
                            lvi.SubItems[2].Text = "";
                            lvi.SubItems[4].Text = "";
                            foreach (XmlAttribute xa in colist[lvi.SubItems[5].Text])
                            {
                                xa.Value = "0";
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even if the picker or the cast throws.
                    fso.FullClear();
                }
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler runs.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(room_label_box.Text))
                    roomname = room_label_box.Text;
        }

        /// <summary>
        /// Searches the project for a match for each row. Rows that find no match keep any earlier
        /// link.
        /// </summary>
        private void auto_match_button_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in CoListView.Items)
            {
                CMetaObject c = null;
                List<de.cyteza.config_net.data.CMetaObject> mos = new List<CMetaObject>();
                try
                {
                    if (lvi.SubItems[3].Text.Contains("CHsCobject"))
                    {
                        mos.AddRange(CHsProject.Project.GetData(CHsCobjectEIB.DataType) ?? new List<CMetaObject>());
                        mos.AddRange(CHsProject.Project.GetData(CHsCobjectInternal.DataType) ?? new List<CMetaObject>());
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsArchiv"))
                    {
                        // Unlike the picker, archive rows search archive item data here, and
                        // message archives search CHsMsgArchiveItem.
                        mos.AddRange(CHsProject.Project.GetData(CHsArchiveItem.DataType) ?? new List<CMetaObject>());
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsCamArchive"))
                    {
                        mos.AddRange(CHsProject.Project.GetData(CHsCamArchive.DataType) ?? new List<CMetaObject>());
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsMsgArchive"))
                    {
                        mos.AddRange(CHsProject.Project.GetData(CHsMsgArchiveItem.DataType) ?? new List<CMetaObject>());
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsScene"))
                    {
                        mos.AddRange(CHsProject.Project.GetData(CHsScene.DataType) ?? new List<CMetaObject>());
                    }
                    else if (lvi.SubItems[3].Text.Contains("CHsSequence"))
                    {
                        mos.AddRange(CHsProject.Project.GetData(CHsSequence.DataType) ?? new List<CMetaObject>());
                    }
                    else
                    {
                        MessageBox.Show(lvi.SubItems[3].Text, "Error should not exist:");
                    }
                    // First pass takes the first object whose FullPath text equals the row name,
                    // with spaces trimmed on both.
                    foreach (CMetaObject cmo in mos)
                    {
                        if (lvi.SubItems[0].Text.Trim(' ').Equals(cmo.FullPath.ToString().Trim(' ')))
                        {
                            c = cmo;
                            break;
                        }
                    }
                    // Second pass takes the first FullPath that ends with the name, so the row
                    // "Light" matches a path text such as "Hall Light". The first hit in list
                    // order wins.
                    if (c == null)
                    {
                        foreach (CMetaObject cmo in mos)
                        {
                            if (cmo.FullPath.ToString().Trim(' ').EndsWith(lvi.SubItems[0].Text.Trim(' ')))
                            {
                                c = cmo;
                                break;
                            }
                        }
                    }



                    if (c != null)
                    {

                        lvi.SubItems[2].Text = c.ToString();
                        lvi.SubItems[4].Text = ((CHsBase)c).ID.ToString();
                        foreach (XmlAttribute xa in colist[lvi.SubItems[5].Text])
                        {
                            xa.Value = ((CHsBase)c).ID.ToString();
                        }
                    }
                }
                catch
                {
                }


            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip as well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The German and placeholder texts set here are replaced by translations in the
        /// constructor. The list defines only three columns, so sub-items 3 to 5 stay hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.CoListView = new ListView();
            this.HeaderBezeichnung = new ColumnHeader();
            this.HeaderCount = new ColumnHeader();
            this.HeaderVerweis = new ColumnHeader();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.ImportLabel = new Label();
            this.room_label = new Label();
            this.room_label_box = new TextBox();
            this.toolTip1 = new ToolTip(this.components);
            this.auto_match_button = new Button();
            this.editref_btn = new Button();
            this.SuspendLayout();
            // 
            // CoListView
            // 
            this.CoListView.Columns.AddRange(new ColumnHeader[] {
                this.HeaderBezeichnung,
                this.HeaderCount,
                this.HeaderVerweis});
            this.CoListView.FullRowSelect = true;
            this.CoListView.GridLines = true;
            this.CoListView.Location = new Point(12, 52);
            this.CoListView.MultiSelect = false;
            this.CoListView.Name = "CoListView";
            this.CoListView.Size = new Size(483, 259);
            this.CoListView.TabIndex = 0;
            this.CoListView.UseCompatibleStateImageBehavior = false;
            this.CoListView.View = View.Details;
            this.CoListView.MouseDoubleClick += new MouseEventHandler(this.CoListView_MouseDoubleClick);
            // 
            // HeaderBezeichnung
            // 
            this.HeaderBezeichnung.Text = "Bezeichnung";
            this.HeaderBezeichnung.Width = 200;
            // 
            // HeaderCount
            // 
            this.HeaderCount.Text = "Anzahl";
            this.HeaderCount.TextAlign = HorizontalAlignment.Center;
            this.HeaderCount.Width = 50;
            // 
            // HeaderVerweis
            // 
            this.HeaderVerweis.Text = "Zuordnung";
            this.HeaderVerweis.Width = 200;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(372, 341);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Importieren";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(453, 341);
            this.buttonCancel.Margin = new Padding(3, 3, 10, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ImportLabel
            // 
            this.ImportLabel.Location = new Point(13, 13);
            this.ImportLabel.Name = "ImportLabel";
            this.ImportLabel.Size = new Size(344, 36);
            this.ImportLabel.TabIndex = 3;
            this.ImportLabel.Text = "Es sind folgende Verweise im zu importierenden Paket vorhanden. Diese können jetzt direkt zugewiesen werden.";
            // 
            // room_label
            // 
            this.room_label.AutoSize = true;
            this.room_label.Location = new Point(9, 328);
            this.room_label.Margin = new Padding(0, 0, 3, 0);
            this.room_label.Name = "room_label";
            this.room_label.Size = new Size(137, 13);
            this.room_label.TabIndex = 6;
            this.room_label.Text = "#bundle_import_room_label";
            // 
            // room_label_box
            // 
            this.room_label_box.Location = new Point(12, 344);
            this.room_label_box.Name = "room_label_box";
            this.room_label_box.Size = new Size(145, 20);
            this.room_label_box.TabIndex = 7;
            this.room_label_box.Text = "#bundle_imported_functions";
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // auto_match_button
            // 
            this.auto_match_button.BackgroundImage = global::de.cyteza.bundle_plugin.Properties.Resources.qcconfig_imexport_refresh;
            this.auto_match_button.BackgroundImageLayout = ImageLayout.Stretch;
            this.auto_match_button.Location = new Point(498, 276);
            this.auto_match_button.Name = "auto_match_button";
            this.auto_match_button.Size = new Size(36, 36);
            this.auto_match_button.TabIndex = 8;
            this.toolTip1.SetToolTip(this.auto_match_button, "#bundle_import_match_tip");
            this.auto_match_button.UseVisualStyleBackColor = true;
            this.auto_match_button.Click += new EventHandler(this.auto_match_button_Click);
            // 
            // editref_btn
            // 
            this.editref_btn.BackgroundImage = global::de.cyteza.bundle_plugin.Properties.Resources.qcconfig_imexport_edit;
            this.editref_btn.BackgroundImageLayout = ImageLayout.Center;
            this.editref_btn.Location = new Point(498, 52);
            this.editref_btn.Margin = new Padding(0);
            this.editref_btn.Name = "editref_btn";
            this.editref_btn.Size = new Size(36, 36);
            this.editref_btn.TabIndex = 5;
            this.toolTip1.SetToolTip(this.editref_btn, "#bundle_edit_reference_tip");
            this.editref_btn.UseVisualStyleBackColor = true;
            this.editref_btn.MouseClick += new MouseEventHandler(this.CoListView_MouseDoubleClick);
            // 
            // ImportForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(547, 383);
            this.Controls.Add(this.auto_match_button);
            this.Controls.Add(this.room_label_box);
            this.Controls.Add(this.room_label);
            this.Controls.Add(this.editref_btn);
            this.Controls.Add(this.ImportLabel);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.CoListView);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Import";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
