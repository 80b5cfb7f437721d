/*
 * Builds the library management dialog on a CExport instance, which holds the stored objects in
 * its bib collection and carries out removals, reference edits and bundle writing. PopulateLists
 * walks every stored root element together with the elements selected under it. It fills one list
 * with the objects and another with every attribute whose value contains the object-type marker.
 * Rows keep hidden sub-items past the visible columns, and the delete and edit handlers read them
 * back. A removal rebuilds both lists from the data, while a reference edit updates only the
 * changed row in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using de.cyteza.config_lib;
using de.cyteza.config_lib.Addons;
using System.Linq;

namespace de.cyteza.bundle_plugin
{
    public class FormManage : Form
    {
        /// <summary>
        /// Supplied by the caller; all reads and changes of the library go through it.
        /// </summary>
        private CExport _exp;
        private System.ComponentModel.IContainer components;
        private Button cancel_btn;
        private Button save_btn;
        private Button delete_btn;
        private TabPage tab_verweise;
        private TabPage tab_objekte;
        private ListView listObjekte;
        private ColumnHeader columnHeaderBezeichnung;
        private ColumnHeader columnHeaderObjektTyp;
        private TabControl tabControl;
        private ListView listVerweise;
        private ColumnHeader columnHeaderTyp;
        private ColumnHeader columnHeaderSlot;
        private ColumnHeader columnHeaderWert;
        private Button editref_btn;
        private ToolTip toolTip1;

        /// <summary>
        /// Titles, column headers and tooltips are translated after InitializeComponent,
        /// overwriting the German designer texts and raw tooltip keys. The lists are filled last so
        /// the dialog opens showing the current data.
        /// </summary>
        public FormManage(CExport exp)
        {
            InitializeComponent();
            _exp = exp;
            
            Text = CTranslate.Instance.Translate("#bundle_menu");
            tab_objekte.Text = CTranslate.Instance.Translate("#bundle_objects");
            tab_verweise.Text = CTranslate.Instance.Translate("#bundle_references");
            columnHeaderTyp.Text = CTranslate.Instance.Translate("#bundle_object");
            columnHeaderSlot.Text = CTranslate.Instance.Translate("#bundle_slot");
            columnHeaderWert.Text = CTranslate.Instance.Translate("#bundle_reference");

            columnHeaderBezeichnung.Text = CTranslate.Instance.Translate("#bundle_description");
            columnHeaderObjektTyp.Text = CTranslate.Instance.Translate("#bundle_object_type");

            toolTip1.SetToolTip(delete_btn, CTranslate.Instance.Translate("#bundle_remove_item_tip"));
            toolTip1.SetToolTip(editref_btn, CTranslate.Instance.Translate("#bundle_edit_reference_tip"));


            PopulateLists();
        }

        /// <summary>
        /// Populate the lists with values from the bib database.
        /// </summary>
        private void PopulateLists()
        {
            // Rows for the objects tab and the references tab; both lists are built completely
            // before either list view is touched.
            List<ListViewItem> list_o = new List<ListViewItem>();
            List<ListViewItem> list_r = new List<ListViewItem>();

          
            // bib is enumerated as nested key/value pairs, and the inner values are XmlElement
            // roots.
            foreach (var page in _exp.bib)
            {
                //ids in root are pages or folders (and menues)
                foreach (var oc in page.Value)
                {
                    string name="";
                    // Menus and pages show their two caption lines joined by a space, so line1
                    // "Start" with no line2 gives "Start ". Every other root uses its caption
                    // attribute.
                    if (oc.Value.Name.Equals("menu") || oc.Value.Name.Equals("page"))
                    {
                        name = oc.Value.GetAttribute("line1") + " " + oc.Value.GetAttribute("line2");
                    }
                    else
                        name = oc.Value.GetAttribute("caption");

                    //find all objects in a bundle and look for edit refs

                    List<XmlElement> objects = new List<XmlElement>(oc.Value.SelectNodes(".//*").Cast<XmlElement>());
                    if (objects != null)
                        objects.Add(oc.Value); //with nodes list also root is added.

                    // For each element, its template is looked up and its attributes are scanned
                    // on their own.
                    foreach (var obj in objects)
                    {
                        CDeviceTemplate tpl_file = null;
                        //if available, find the template to translate the placeholders to slot names
                        if (obj.HasAttribute("tpl"))
                        {
                            // Linear search over the registered device templates, where the first
                            // InternalID equal to the tpl attribute wins. If none matches,
                            // tpl_file stays null and placeholder names are not translated.
                            foreach (CDeviceTemplate tpl in AddonManager.Templates.Items)
                            {
                                if (tpl.InternalID.Equals(obj.GetAttribute("tpl")))
                                {
                                    tpl_file = tpl;
                                    break;
                                }
                            }
                        }

                        foreach (var attr in obj.Attributes)
                        {
                            // Only attributes whose value contains the marker text count as
                            // references; all others are skipped.
                            if (((XmlAttribute)attr).Value.Contains("#Object-Type:#"))
                            {
                                // Default label, for example "button" ( target ) for attribute
                                // target on element button. The co, co1, co2 and coCallPlugIn
                                // names replace it with fixed keys, and a matching template slot
                                // text replaces either.
                                string slot = "\"" + obj.Name + "\" ( " + ((XmlAttribute)attr).Name + " )";
                                
                                if (((XmlAttribute)attr).Name.Equals("co")
                                    || ((XmlAttribute)attr).Name.Equals("co1")
                                    || ((XmlAttribute)attr).Name.Equals("co2"))
                                {
                                    slot = "#cobject.name";
                                }
                                if (((XmlAttribute)attr).Name.Equals("coCallPlugIn"))
                                {
                                    slot = "#qdevice.coCallPlugIn";

                                }
                                //translate placeholders to slot names if templates are used
                                if (tpl_file != null && ((XmlAttribute)attr).Name.StartsWith("tpl_"))
                                {
                                    foreach (CTemplateSlot tplSlot in tpl_file.Slots)
                                    {
                                        if (tplSlot.ID.Equals(((XmlAttribute)attr).Name.Substring("tpl_".Length)))
                                        {
                                            slot = tplSlot.Text;
                                            break;
                                        }
                                    }
                                }

                                string ref_filename = string.Empty;
                                string ref_pic = string.Empty;
                                string ref_dest = string.Empty;
                                if (((XmlAttribute)attr).Value != null)
                                {
                                    // The value is split at every '|'. Only with three or more
                                    // parts are file name, destination and picture taken from
                                    // positions 0, 1 and 2, and further parts are dropped. With
                                    // fewer parts all three stay empty.
                                    string[] values = ((XmlAttribute)attr).Value.Split(new char[] { '|' });
                                    if (values.Length >= 3)
                                    { 
                                        ref_filename = values[0] ?? "";
                                        ref_dest = values[1] ?? "";
                                        ref_pic = values[2] ?? "";
                                    }
                                }

                                // Sub-items 0 to 2 fill the visible columns. The hidden ones hold
                                // 3 the attribute name, 4 the root element's id, 5 the picture and
                                // 6 the destination, and editref_btn_Click reads all of them back.
                                list_r.Add(new ListViewItem(new string[] { name,
                                                                  CTranslate.Instance.Translate(slot),
                                                                  ref_filename,
                                                                  ((XmlAttribute)attr).Name,
                                                                  oc.Value.GetAttribute("id"),
                                                                  ref_pic,
                                                                  ref_dest}));
                            }
                        }
                    }
                    //process root element
                    list_o.Add(new ListViewItem(new string[] { name,
                                                          CTranslate.Instance.Translate("#bundle_type_" + oc.Value.Name),
                                                            oc.Value.ChildNodes.Count.ToString(),
                                                            oc.Value.GetAttribute("id")}));
                    //in case of rooms add roomdevice to display in list
                    if (oc.Value.Name == "room")
                    {
                        // Room devices get their own object rows with a count of "0". Their id
                        // goes into the same sub-item 3 as root rows, so delete_btn_Click treats
                        // them alike.
                        foreach (var obj in objects)
                        {
                            if (obj.Name.Equals("roomdevice"))
                            {
                                list_o.Add(new ListViewItem(new string[] { obj.GetAttribute("caption"),
                                                                  CTranslate.Instance.Translate("#bundle_type_" + obj.Name),
                                                                  "0",
                                                                  obj.GetAttribute("id")}));
                            }
                        }
                    }
                }
            }
            
            // Both views are cleared and refilled with one AddRange each, so a rebuild after a
            // deletion replaces every row.
            listObjekte.Items.Clear();
            listObjekte.Items.AddRange(list_o.ToArray());

            listVerweise.Items.Clear();
            listVerweise.Items.AddRange(list_r.ToArray());
        }


        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void delete_btn_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row can be selected. With none selected the click
            // does nothing.
            if (listObjekte.SelectedItems.Count > 0)
            {
                // Sub-item 3 holds the id attribute. Convert.ToInt32 throws FormatException for a
                // non-numeric value such as an empty id.
                string id = listObjekte.SelectedItems[0].SubItems[3].Text;
                _exp.RemoveObject(Convert.ToInt32(id));
                PopulateLists();
            }
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            // Writes the bundle through CExport under the fixed name "QC_Bundle", then closes the
            // dialog.
            _exp.WriteBundle("QC_Bundle");
            this.Close();
        }

        private void editref_btn_Click(object sender, EventArgs e)
        {
            // Also runs on a double-click in the reference list. Without a selected row nothing
            // happens.
            if (listVerweise.SelectedItems.Count > 0)
            {
                ListViewItem item = listVerweise.SelectedItems[0];
                string id = item.SubItems[4].Text;
                // The row's translated slot label becomes the prompt caption, and the current
                // file-name part becomes its starting text.
                InputBox box = new InputBox(item.SubItems[1].Text, CTranslate.Instance.Translate("#bundle_edit_reference_info"), item.SubItems[2].Text??"");
                if (box.ShowDialog() == DialogResult.OK)
                {
                    // '|' separates the parts of the stored value, so any '|' typed is turned into
                    // ';'. For example, input a|b becomes a;b.
                    item.SubItems[2].Text = box.Value.Replace("|", ";");
                    // Rebuilt in file|destination|picture order from sub-items 2, 6 and 5,
                    // matching the split in PopulateLists. A row read from "f.xml|dest|p.png" and
                    // edited to "g.xml" becomes "g.xml|dest|p.png", and it is written to the
                    // attribute in sub-item 3 of the root with the id in sub-item 4.
                    string value = item.SubItems[2].Text + "|" + item.SubItems[6].Text + "|" + item.SubItems[5].Text;
                    _exp.EditObject(Convert.ToInt32(id), item.SubItems[3].Text, value);
                }
            }
        }

        /// <summary>
        /// The tooltip was created with components as its container, so disposing components also
        /// releases the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Designer layout. Besides the button clicks, it attaches editref_btn_Click to DoubleClick
        /// on the reference list. Its texts and tooltip keys are replaced by the constructor's
        /// translations.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.save_btn = new System.Windows.Forms.Button();
            this.tab_verweise = new System.Windows.Forms.TabPage();
            this.editref_btn = new System.Windows.Forms.Button();
            this.listVerweise = new System.Windows.Forms.ListView();
            this.columnHeaderTyp = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSlot = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWert = new System.Windows.Forms.ColumnHeader();
            this.tab_objekte = new System.Windows.Forms.TabPage();
            this.delete_btn = new System.Windows.Forms.Button();
            this.listObjekte = new System.Windows.Forms.ListView();
            this.columnHeaderBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderObjektTyp = new System.Windows.Forms.ColumnHeader();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tab_verweise.SuspendLayout();
            this.tab_objekte.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.Location = new System.Drawing.Point(455, 372);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 1;
            this.cancel_btn.Text = "Abbrechen";
            this.cancel_btn.UseVisualStyleBackColor = true;
            this.cancel_btn.Click += new System.EventHandler(this.cancel_Click);
            // 
            // save_btn
            // 
            this.save_btn.Location = new System.Drawing.Point(374, 372);
            this.save_btn.Name = "save_btn";
            this.save_btn.Size = new System.Drawing.Size(75, 23);
            this.save_btn.TabIndex = 2;
            this.save_btn.Text = "Speichern";
            this.save_btn.UseVisualStyleBackColor = true;
            this.save_btn.Click += new System.EventHandler(this.save_btn_Click);
            // 
            // tab_verweise
            // 
            this.tab_verweise.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tab_verweise.Controls.Add(this.editref_btn);
            this.tab_verweise.Controls.Add(this.listVerweise);
            this.tab_verweise.Location = new System.Drawing.Point(4, 22);
            this.tab_verweise.Name = "tab_verweise";
            this.tab_verweise.Padding = new System.Windows.Forms.Padding(3);
            this.tab_verweise.Size = new System.Drawing.Size(509, 322);
            this.tab_verweise.TabIndex = 2;
            this.tab_verweise.Text = "Verweise";
            // 
            // editref_btn
            // 
            this.editref_btn.BackgroundImage = global::de.cyteza.bundle_plugin.Properties.Resources.qcconfig_imexport_edit;
            this.editref_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.editref_btn.Location = new System.Drawing.Point(473, 2);
            this.editref_btn.Margin = new System.Windows.Forms.Padding(0);
            this.editref_btn.Name = "editref_btn";
            this.editref_btn.Size = new System.Drawing.Size(36, 36);
            this.editref_btn.TabIndex = 4;
            this.toolTip1.SetToolTip(this.editref_btn, "#bundle_edit_reference_tip");
            this.editref_btn.UseVisualStyleBackColor = true;
            this.editref_btn.Click += new System.EventHandler(this.editref_btn_Click);
            // 
            // listVerweise
            // 
            this.listVerweise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTyp,
            this.columnHeaderSlot,
            this.columnHeaderWert});
            this.listVerweise.FullRowSelect = true;
            this.listVerweise.GridLines = true;
            this.listVerweise.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listVerweise.Location = new System.Drawing.Point(3, 3);
            this.listVerweise.MultiSelect = false;
            this.listVerweise.Name = "listVerweise";
            this.listVerweise.Size = new System.Drawing.Size(469, 316);
            this.listVerweise.TabIndex = 0;
            this.listVerweise.UseCompatibleStateImageBehavior = false;
            this.listVerweise.View = System.Windows.Forms.View.Details;
            this.listVerweise.DoubleClick += new System.EventHandler(this.editref_btn_Click);
            // 
            // columnHeaderTyp
            // 
            this.columnHeaderTyp.Text = "Objekt";
            this.columnHeaderTyp.Width = 135;
            // 
            // columnHeaderSlot
            // 
            this.columnHeaderSlot.Text = "Slot";
            this.columnHeaderSlot.Width = 150;
            // 
            // columnHeaderWert
            // 
            this.columnHeaderWert.Text = "Externe Referenz";
            this.columnHeaderWert.Width = 160;
            // 
            // tab_objekte
            // 
            this.tab_objekte.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tab_objekte.Controls.Add(this.delete_btn);
            this.tab_objekte.Controls.Add(this.listObjekte);
            this.tab_objekte.Location = new System.Drawing.Point(4, 22);
            this.tab_objekte.Name = "tab_objekte";
            this.tab_objekte.Padding = new System.Windows.Forms.Padding(3);
            this.tab_objekte.Size = new System.Drawing.Size(509, 322);
            this.tab_objekte.TabIndex = 0;
            this.tab_objekte.Text = "Objekte";
            // 
            // delete_btn
            // 
            this.delete_btn.BackgroundImage = global::de.cyteza.bundle_plugin.Properties.Resources.qcconfig_imexport_trash;
            this.delete_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.delete_btn.Location = new System.Drawing.Point(473, 2);
            this.delete_btn.Margin = new System.Windows.Forms.Padding(0);
            this.delete_btn.Name = "delete_btn";
            this.delete_btn.Size = new System.Drawing.Size(36, 36);
            this.delete_btn.TabIndex = 3;
            this.toolTip1.SetToolTip(this.delete_btn, "#bundle_remove_item_tip");
            this.delete_btn.UseVisualStyleBackColor = true;
            this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
            // 
            // listObjekte
            // 
            this.listObjekte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBezeichnung,
            this.columnHeaderObjektTyp});
            this.listObjekte.FullRowSelect = true;
            this.listObjekte.GridLines = true;
            this.listObjekte.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listObjekte.HideSelection = false;
            this.listObjekte.Location = new System.Drawing.Point(3, 3);
            this.listObjekte.MultiSelect = false;
            this.listObjekte.Name = "listObjekte";
            this.listObjekte.Size = new System.Drawing.Size(469, 316);
            this.listObjekte.TabIndex = 0;
            this.listObjekte.UseCompatibleStateImageBehavior = false;
            this.listObjekte.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderBezeichnung
            // 
            this.columnHeaderBezeichnung.Text = "Bezeichnung";
            this.columnHeaderBezeichnung.Width = 290;
            // 
            // columnHeaderObjektTyp
            // 
            this.columnHeaderObjektTyp.Text = "Objekt-Typ";
            this.columnHeaderObjektTyp.Width = 155;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tab_objekte);
            this.tabControl.Controls.Add(this.tab_verweise);
            this.tabControl.Location = new System.Drawing.Point(13, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(517, 348);
            this.tabControl.TabIndex = 0;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // FormManage
            // 
            this.AcceptButton = this.save_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(542, 407);
            this.Controls.Add(this.save_btn);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormManage";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Globale Bibliothek";
            this.tab_verweise.ResumeLayout(false);
            this.tab_objekte.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
