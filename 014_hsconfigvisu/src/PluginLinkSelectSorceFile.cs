/*
 * Connects a floor-plan configuration to a host configuration framework. One link opens an XML
 * file dialog and raises an event with the chosen path. The other starts an external editor
 * process with the source, HS3, project and language arguments. CConfigVisu collects those values
 * through its setters and, once an HS3 file is known, writes a working copy of the configuration
 * file into the user's Personal folder and hands that path to the editor link. Init must run
 * before loading, saving or listing links, because those methods use the links without a null
 * check. Saving wraps the working file's XML in a project element, and loading writes a stored
 * floorplan element back into a new working file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using de.cyteza.config_framework;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Diagnostics;

namespace hs_config_visu
{
    /// <summary>
    /// Handlers receive the link that raised the event and the full path picked in the dialog.
    /// </summary>
    public delegate void FileChangeEventHandler(object sender, string fileName);
    public class PluginLinkSelectSorceFile : CPluginLink
    {
        /// <summary>
        /// Built once in the constructor and reused on every call, so the filter and start folder
        /// are set only there.
        /// </summary>
        private OpenFileDialog openDialog;
        public event FileChangeEventHandler FileNameChanged;
        public string ProjectPath { get; set; }

        public PluginLinkSelectSorceFile()
        {
            this.ItemType = LinkTypes.File;

            this.openDialog = new OpenFileDialog();
            this.openDialog.InitialDirectory = "c:\\test";
            this.openDialog.Filter = "FloorPlan files (*.xml)|*.xml";
        }

        public override bool CallExternalLink()
        {
            // Only an OK result updates Text and raises the event, and then the method returns
            // true; cancelling leaves Text unchanged and returns false.
            if (this.openDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.Text = this.openDialog.FileName;

                    // With no subscribers the event field is null, and invoking it would throw
                    // NullReferenceException.
                    if (this.FileNameChanged != null)
                    {
                        this.FileNameChanged(this, this.openDialog.FileName);
                    }
                }
                catch (Exception)
                {
                }

                return true;
            }
            return false;
        }
    }

    public class PlugInLinkEditFloorPlan : CPluginLink
    {
        public PlugInLinkEditFloorPlan()
        {
            this.ItemType = LinkTypes.File;
        }

        public string SourceFile { get; set; }
        public string ProjectFile { get; set; }
        public string HS3File { get; set; }
        public string LanguageID { get; set; }
        public override bool CallExternalLink()
        {
            if (this.SourceFile == null)
            {
                this.SourceFile = "";
            }
            if (this.ProjectFile == null)
            {
                this.ProjectFile = "";
            }

            string exe = "FloorplanEditor.exe";
            // The editor gets four quoted arguments in a fixed order: source, HS3, project,
            // language. For example, "a.xml", "b.hs3", "" and "en" give "a.xml" "b.hs3" "" "en"
            // followed by a trailing space.
            string arguments = "\"" + this.SourceFile + "\" \"" + HS3File + "\" \"" + ProjectFile + "\" \"" + this.LanguageID +"\" " ;

            // The using block releases the returned Process handle at once, so this method does
            // not wait for the editor and returns true either way.
            using (System.Diagnostics.Process.Start(exe, arguments))
            {
            }

            return true;
        }
    }
    public class CConfigVisu : IPlugin, IProjectHS3

    {
        public PluginLinkSelectSorceFile SelectSourceFileLink 
        {
            get;
            set;
        }

        public PlugInLinkEditFloorPlan EditFloorPlanLink
        {
            get;
            set;
        }

        private CGridFieldStandard ipField;
        private CGridFieldExternal sourceFileField;
        private CGridFieldExternal editFloorPlanField;
        /// <summary>
        /// Path of the generated working copy; it stays null until GenerateFloorPlanFile runs.
        /// </summary>
        private String workingFile;
        private String ConfigurationFile { get;  set; }
        /// <summary>
        /// This setter does not regenerate the working file, so it must be called before
        /// SetInstanceID or SetConfigurationFile for those calls to produce one.
        /// </summary>
        public void SetHS3File(String hs3File)
        {
            this.HS3File = hs3File;
            if(this.EditFloorPlanLink != null)
                this.EditFloorPlanLink.HS3File = hs3File;
        }
        private String HS3File { get;  set; }

        public void SetInstanceID(String id)
        {
            this.InstanceID = id;
            if (!String.IsNullOrEmpty(this.HS3File))
            {
                // With HS3 file "C:\p\house.hs3" and ID "7", the working file becomes
                // "house_7.xml" in the Personal folder.
                workingFile = GenerateFloorPlanFile(this.HS3File, this.InstanceID, this.ConfigurationFile);
            }
            
            // When no HS3 file is set, the earlier workingFile value, which may be null, is still
            // pushed to the link.
            if (this.EditFloorPlanLink != null)
                this.EditFloorPlanLink.SourceFile = workingFile;
        }
        private String ProjectFile { get; set; }

        public void SetConfigurationFile(String configFile)
        {
            this.ConfigurationFile = configFile;
            if (!String.IsNullOrEmpty(this.HS3File))
            {
                workingFile = GenerateFloorPlanFile(this.HS3File, this.InstanceID, configFile);                
            }
            
            if(this.EditFloorPlanLink != null)
                this.EditFloorPlanLink.SourceFile = workingFile;
        }
        private String InstanceID { get; set; }
            

        public void SetProjectFile(String projectFile)
        {
            this.ProjectFile = projectFile;
            if (this.EditFloorPlanLink != null)
                this.EditFloorPlanLink.ProjectFile = projectFile;
        }

        private String LanguageID { get; set; }

        public void Init(String defaultLang, XmlReader configXml, CPluginImageManager pim)
        {
            this.LanguageID = defaultLang;

            this.SelectSourceFileLink = new PluginLinkSelectSorceFile();
            this.SelectSourceFileLink.FileNameChanged += new FileChangeEventHandler(onFileNameChanged);

            this.EditFloorPlanLink = new PlugInLinkEditFloorPlan();
            // The language is copied once here, and nothing else in this class changes it later.
            this.EditFloorPlanLink.LanguageID = LanguageID;

            // OnSelectNode adds this field to the grid; it is given this object and the name of
            // the EditFloorPlanLink property.
            this.editFloorPlanField = new CGridFieldExternal(1003, CQConfig.FW.Translate("#1-22_editor"), CQConfig.FW.Translate("#1-22_editor.hlp"), this, "EditFloorPlanLink");

            this.EditFloorPlanLink.SourceFile = workingFile;
        }

        private String GenerateFloorPlanFile(String hs3file, String instanceID, String configurationFile)
        {
            // ChangeExtension replaces any text after the last dot. An instance ID of "1.2"
            // therefore yields "house_1.xml", not "house_1.2.xml".
            String fileName = Path.GetFileNameWithoutExtension(hs3file) + "_" + instanceID;
            fileName = Path.ChangeExtension(fileName, "xml");

            String userPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            String newFile = Path.Combine(userPath, fileName);

            // A null or missing configuration file skips the copy, but the path is still returned,
            // so the file there may not exist.
            if (File.Exists(configurationFile))
            {
                Selsatia.QC.Floorplan.fpBuilding fp = new Selsatia.QC.Floorplan.fpBuilding();
                fp.ReadFloorPlan(configurationFile);
                fp.WriteFloorPlan(newFile);
            }

            return newFile;
        }

        private void onFileNameChanged(object sender, string fileName)
        {
        }

        private XmlReader ReadFloorPlan(String fName)
        {
            // The whole file is read into memory so that the file itself is not left open. A
            // missing file throws here, and SaveToArray catches that.
            XmlReader reader = XmlReader.Create(new MemoryStream(File.ReadAllBytes(fName)));

            reader.MoveToContent();

            return reader.ReadSubtree();
        }

        public void LoadFromArray(byte[] data)
        {
            if (data != null)
            {
                try
                {
                    using (XmlReader reader = XmlReader.Create(new MemoryStream(data)))
                    {
                        reader.MoveToContent();
                        // Only the root element's sourcefile attribute is read. GetAttribute
                        // returns null when it is absent.
                        if (reader.HasAttributes)
                        {
                            this.SelectSourceFileLink.Text = reader.GetAttribute("sourcefile");
                            this.EditFloorPlanLink.SourceFile = reader.GetAttribute("sourcefile");
                        }

                        while (reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    switch (reader.Name)
                                    {
                                        case "floorplan":
                                            // The working file is regenerated from the
                                            // configuration file first and then overwritten with
                                            // the stored floorplan subtree, so the saved data
                                            // wins. This also replaces the SourceFile set from the
                                            // attribute above.
                                            workingFile = GenerateFloorPlanFile(this.HS3File, this.InstanceID, this.ConfigurationFile);
                                            this.EditFloorPlanLink.SourceFile = workingFile;
                                            this.EditFloorPlanLink.ProjectFile = this.ProjectFile;
                                            
                                            WriteXmlNode(workingFile, reader.ReadSubtree());                                           
                                            
                                            break;
                                    }

                                    break;
                            }
                        }
                    }
                }

                catch
                {
                    // Any parse or file error is logged and not rethrown, so values assigned
                    // before the failure stay as they are.
                    CQConfig.FW.LogError("Project data invalid.");
                }


            }
        }



        private void WriteXmlNode(String FileName, XmlReader node)
        {
            if (node != null)
            {
                XmlWriterSettings wSettings = new XmlWriterSettings();
                wSettings.OmitXmlDeclaration = false;
                wSettings.Indent = true;

                // Creates or overwrites the target file and writes an XML declaration before the
                // copied node.
                using (XmlWriter xmlWriterfileXml = XmlWriter.Create(FileName, wSettings))
                {
                    xmlWriterfileXml.WriteNode(node, true);
                }
            }
        }

        public void SaveToArray(out byte[] data)
        {
            data = null;

            XmlWriterSettings wSettings = new XmlWriterSettings();
            wSettings.OmitXmlDeclaration = false;
            wSettings.Indent = true;


            try
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    using (XmlWriter xmlWriterfileXml = XmlWriter.Create(mem, wSettings))
                    {
                        xmlWriterfileXml.WriteStartElement("project");

                        // sourcefile holds the working-file path, and LoadFromArray reads it back.
                        xmlWriterfileXml.WriteAttributeString("sourcefile", this.EditFloorPlanLink.SourceFile);

                        XmlReader fileNode = this.ReadFloorPlan(this.EditFloorPlanLink.SourceFile);
                        if( fileNode != null)
                            xmlWriterfileXml.WriteNode(fileNode, true);
                        xmlWriterfileXml.WriteEndElement();
                        xmlWriterfileXml.Flush();
                    }

                    // The bytes are taken after the writer is disposed, so all buffered output is
                    // already in the stream. Any failure, such as a null or missing source file,
                    // leaves data null.
                    data = mem.ToArray();
                }
            }
            catch
            {
                data = null;
            }

        }

        public void GetLinks(ref List<CPluginLink> links)
        {
            if (File.Exists(this.EditFloorPlanLink.SourceFile))
            {
                Selsatia.QC.Floorplan.fpBuilding fp = new Selsatia.QC.Floorplan.fpBuilding();
                fp.ReadFloorPlan(this.EditFloorPlanLink.SourceFile);

                foreach (object id in fp.GetTagList())
                {
                    CPluginLinkCObject cobject = new CPluginLinkCObject();
                    // Each tag is unboxed to int, so a tag that is not a boxed int throws
                    // InvalidCastException. When the working file is missing, the caller's list is
                    // left unchanged.
                    cobject.ID = (int)id;
                    links.Add(cobject);
                }
            }
        }

        /// <summary>
        /// The plugin has no child items: this returns null, CreateChild returns null and
        /// DeleteChild refuses.
        /// </summary>
        public CPluginListItems GetChilds()
        {
            return null;
        }

        public void OnSelectChild(CPluginListItem child, CGridFields fields)
        {
 
        }

        public CPluginListItem CreateChild()
        {


            return null;
        }

        public bool DeleteChild(CPluginListItem child)
        {


            return false;
        }

        public void OnItemChanged(CHsBase item, ItemChangedTypes type)
        {

        }

        /// <summary>
        /// Always reports success and adds no entries to the error list.
        /// </summary>
        public bool Validate(ref List<CPluginErrorItem> errrors)
        {
            return true;
        }

        public void Free()
        {
        }

        public void MoveChildUp(CPluginListItem child)
        {
        }

        public void MoveChildDown(CPluginListItem child)
        {
        }

        public void OnSelectNode(CGridFields fields)
        {
            // Only the editor link field is shown in the grid for this node.
            fields.Fields.Add(editFloorPlanField);
            fields.HelpTopic = @"/html/index.html";
        }

        public void OnGridChanged()
        {
        }

        /// <summary>
        /// All three capability checks return false, in line with the empty child handling above.
        /// </summary>
        public bool CanAddChilds()
        {
            return false;
        }

        public bool CanDeleteChilds()
        {
            return false;
        }

        public bool CanMoveChilds()
        {
            return false;
        }

        /// <summary>
        /// Every drop is refused, so the drop handlers below have nothing to handle.
        /// </summary>
        public bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID)
        {
            return false;
        }

        public void DropOverGrid(CHsBase item, int fieldID)
        {

        }

        public CPluginListItem DropOverList(CHsBase item)
        {
            return null;
        }
    }
}
