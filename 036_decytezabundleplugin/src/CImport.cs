using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using de.cyteza.config_lib;
using de.cyteza.config_net;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace de.cyteza.bundle_plugin
{
    public class CImport
    {
        private int _maxid, _maxtimerid;
        private XmlDocument _project = new XmlDocument();
        private XmlDocument _bundle = new XmlDocument();
        private int _importfloorid = -1;

        private OpenFileDialog ofdBundle = new OpenFileDialog();
        private OpenFileDialog ofdProject = new OpenFileDialog();
        private Dictionary<string, List<XmlAttribute>> codic = new Dictionary<string, List<XmlAttribute>>();
        private string imported_functions_name = CTranslate.Instance.Translate("#bundle_imported_functions");

        public CImport()
        {
            //Create the OpenFileDialog-Obj for later use
            //Set the DefaultExt (*.qclib on Bundles)
            ofdBundle.DefaultExt = "*.qclib";
            ofdBundle.Filter = "*.qclib|*.qclib|Alle Dateien|*.*";
            ofdProject.DefaultExt = "*.xml";
            ofdProject.Filter = "*.xml|*.xml|Alle Dateien|*.*";
        }

        /// <summary>
        /// Import the Bundle into the project.
        /// </summary>
        /// <param name="project">the path to the hs_project.xml to load and edit</param>
        /// <param name="bundle">the path to the *.qclib file (e.g. "c:\test.qclib")</param>
        /// <returns>true if successful</returns>
        public bool Import(string project, string bundle)
        {
            string pathToBundleFile = null;

            if (FDock.needsSave())
            {
                DialogResult result = MessageBox.Show(CTranslate.Instance.Translate("#bundle_ask_save"), CTranslate.Instance.Translate("#msg.question"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    CHsProject.Project.Save();
                    FDock.wasSaved();
                }
                else if (result == DialogResult.Cancel)
                {
                    return false;
                }
            }
            CHsProject.Project.CreateBackup(CTranslate.Instance.Translate("#bundle_backup_text"), false);

            ofdBundle.FileName = string.Empty;
            if (bundle == null)
            {
                //Open the Bundle-Dialog and ask for the file
                if (ofdBundle.ShowDialog() == DialogResult.OK)
                {
                    bundle = ofdBundle.FileName;
                }
            }

            if (project == null)
            {
                //Open the project-Dialog and ask for the file
                if (ofdProject.ShowDialog() == DialogResult.OK)
                {
                    project = ofdProject.FileName;
                }
            }

            BibZip myZip = new BibZip(bundle, CHsProject.Project.ProjectPath);
            myZip.CreateBib();
            if (File.Exists(bundle))
            {
                myZip.ExtractBibZip();
                pathToBundleFile = Path.Combine(myZip.BibPath, "bundle.xml");
            }

            if (File.Exists(pathToBundleFile) && File.Exists(project))
            {
                //load the project-File ...
                if (loadProject(project))
                {
                    //... and the bundle-File
                    if (loadBundle(pathToBundleFile))
                    {
                        XmlElement xInfo = (XmlElement)_project.DocumentElement.SelectSingleNode("//info");
                        _maxid = parseInt(xInfo.GetAttribute("mid"));
                        _maxtimerid = parseInt(xInfo.GetAttribute("mtid"));
                        _importfloorid = -1;

                        //generate a id for all given ids in the bundle...
                        prepareAllIDs();
                        prepareAllTimerIDs();

                        //import...
                        XmlNodeList xml_user = updateUsers();
                        XmlNodeList xml_rooms = updateRooms();
                        XmlNodeList xml_floors = updateFloors();
                        XmlNodeList xml_devices = updateDevices();
                        XmlNodeList xml_menus = updateMenues();
                        XmlNodeList xml_pages = updatePages();
                        XmlNodeList xml_functions = updateFunctions();
                        XmlNodeList xml_plugin = updatePlugins();
                        XmlNodeList xml_browsers = updateBrowsers();
                        XmlNodeList xml_mytouch = updateMyTouch();
                        XmlNodeList xml_usergrps = updateUsergrps();
                        XmlNodeList xml_terminals = updateTerminals();
                        // get functions for given devices in rooms
                        XmlNodeList xml_roomdevices = updateRoomDevices();

                        insertChilds("users", xml_user);
                        insertChilds("rooms", xml_rooms);
                        insertChilds("rooms", xml_floors);
                        insertChilds("devices", xml_devices);
                        insertChilds("menues", xml_menus);
                        insertChilds("menues", xml_pages);
                        insertChilds("functions", xml_functions);
                        insertChilds("plugins", xml_plugin);
                        insertChilds("browsers", xml_browsers);
                        insertChilds("mytouch", xml_mytouch);
                        insertChilds("terminals", xml_terminals);
                        replaceChilds("usergrps", xml_usergrps);
                        insertRoomDevices(xml_roomdevices, imported_functions_name);

                        xInfo.SetAttribute("mid", getId().ToString());
                        xInfo.SetAttribute("mtid", getTimerId().ToString());

                        //save the project
                        saveProject(project);

                        myZip.RemoveBib();
                        return true;
                    }
                }
            }
            myZip.RemoveBib();
            return false;
        }

        /// <summary>
        /// In this method we are preparing all IDs in the given Bundle-File.
        /// We had to change the Numbers, because they can end in equal ids,
        /// that will be a mess in our project.
        /// We are using a method for generating a clear number for a ressource.
        /// </summary>
        private void prepareAllIDs()
        {
            XmlNode root = _bundle.DocumentElement;
            string[] ids = new string[] {"id","plugin1","plugin2","deviceid","pageid","shortcut1","shortcut2","shortcut3","shortcut4","room","sec_room","floorid","floor","function"};

            foreach (string id in ids)
            {
                //select all elements with the given id ...
                XmlNodeList pages = root.SelectNodes("//*[@" + id + "]");

                foreach (XmlNode child in pages)
                {
                    string oldID = ((XmlElement)child).GetAttribute(id);
                    if (oldID != null && !oldID.Equals("") && !oldID.Equals("0"))
                    {
                        ((XmlElement)child).SetAttribute(id, "-" + oldID);
                    }
                }
            }
        }

        /// <summary>
        /// see prepareAllIDs() ...
        /// </summary>
        private void prepareAllTimerIDs()
        {
            XmlNode root = _bundle.DocumentElement;
            string[] ids = new string[] { "timerid"};

            foreach (string id in ids)
            {
                //select all elements with the given id ...
                XmlNodeList pages = root.SelectNodes("//*[@" + id + "]");

                foreach (XmlNode child in pages)
                {
                    string oldID = ((XmlElement)child).GetAttribute(id);
                    if (oldID != null && !oldID.Equals("") && !oldID.Equals("0"))
                    {
                        ((XmlElement)child).SetAttribute(id, "-" + oldID);
                    }
                }
            }
        }

        private XmlNode firstNode(XmlDocument doc, string name)
        {
            XmlNode child = null;
            try
            {
                child = doc.GetElementsByTagName(name).Item(0);
            }
            catch { return null; }
            return child;
        }

        private int insertChilds(string nodename, XmlNodeList nodes)
        {
            XmlNode root = firstNode(_project, nodename);
            if (root == null && nodes != null)
            {
                //there must be a root node, so we are creating it...
                root = _project.DocumentElement.AppendChild(_project.CreateElement(nodename));
            }

            if (root != null && nodes != null)
            {
                foreach (XmlNode child in nodes)
                {
                    //... we have to import the node into the new document context
                    XmlNode n = _project.ImportNode(child, true);
                    // check for function nodes (for appending new to already existing customer nodes)
                    if (n.Name == "function")
                    {
                        string key = ((XmlElement)n).GetAttribute("key");
                        XmlElement p = (XmlElement)root.SelectSingleNode("*[@key = '" + key + "']");
                        if (p!=null)
                        {
                            // std: std node already exists -> check for functions
                            foreach (XmlNode sn in n.ChildNodes)
                            {
                                // std: append functions instead of appending std node
                                XmlNode cn = _project.ImportNode(sn, true);
                                p.AppendChild(cn);
                            }
                            continue;
                        }
                    }
                    // store new plugin data in new files
                    else if(n.Name=="plugin" && n.FirstChild!=null)
                    {
                        string filepath = "quadconfig\\plugins\\" + ((XmlElement)n).GetAttribute("parent") + "_" + ((XmlElement)n).GetAttribute("id") + ".xml";
                        string full_path = Path.Combine(CHsProject.Project.ProjectPath, filepath);
                        string plugin_folder = Path.Combine(CHsProject.Project.ProjectPath, "quadconfig\\plugins\\");
                        if (isInFolder(plugin_folder, full_path))
                        {
                            XmlWriterSettings writerSettings = new XmlWriterSettings();
                            writerSettings.Indent = true;
                            using (XmlWriter writer = XmlWriter.Create(full_path, writerSettings))
                            {
                                try
                                {
                                    ((XmlElement)n.FirstChild).WriteTo(writer);
                                    writer.Flush();
                                }
                                catch(Exception e) { CLog.Error.Log(e.Message); }
                                finally { writer.Close(); }
                            }
                        }
                        else
                        {
                            CLog.Error.Log(filepath);
                        }
                        n.RemoveChild(n.FirstChild);
                    }
                    root.AppendChild(n);
                }
                return nodes.Count;
            }
            return 0;
        }

        private static bool isInFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private int replaceChilds(string nodename, XmlNodeList nodes)
        {
            XmlNode root = firstNode(_project, nodename);
            if (root == null && nodes != null)
            {
                //there must be a root node, so we are creating it...
                root = _project.DocumentElement.AppendChild(_project.CreateElement(nodename));
            }

            if (root != null && nodes != null)
            {
                foreach (XmlNode child in nodes)
                {
                    //... we have to import the node into the new document context
                    XmlNode n = _project.ImportNode(child, true);
                    XmlNode old = root.SelectSingleNode("usergrp[@id = '" + n.Attributes.GetNamedItem("id").Value + "']");
                    if (old != null)
                    {
                        root.ReplaceChild(n, old);
                    }
                }
                return nodes.Count;
            }
            return 0;
        }

        private int insertRoomDevices(XmlNodeList nodes, string caption = "#bundle_imported_functions")
        {
            string nodename = "rooms";
            XmlNode rooms = firstNode(_project, nodename);
            if (rooms == null && nodes != null)
            {
                //there must be a root node, so we are creating it...
                rooms = _project.DocumentElement.AppendChild(_project.CreateElement(nodename));
            }
            if (nodes != null && nodes.Count > 0)
            {
                XmlElement room = _project.CreateElement("room");

                int floorid = createImportFloor(rooms);
                room.SetAttribute("id", newId().ToString());
                room.SetAttribute("floorid", floorid.ToString());
                room.SetAttribute("caption", CTranslate.Instance.Translate(caption));
                room.SetAttribute("usergrps", "0");
                room.SetAttribute("visible", "False");
                room.SetAttribute("qc", "True");
                room.SetAttribute("gipc", "True");
                room.SetAttribute("gac", "True");
                room.SetAttribute("ftext", CTranslate.Instance.Translate(caption));
                room.SetAttribute("bg", "");
                if(room!=null && rooms!=null && nodes!=null)
                {
                    foreach (XmlNode child in nodes)
                    {
                        //... we have to import the node into the new document context
                        XmlNode n = _project.ImportNode(child, true);
                        room.AppendChild(n);
                    }

                    rooms.AppendChild(room);
                    return nodes.Count;
                }

            }
            
            return 0;
        }

        private int createImportFloor(XmlNode pnode)
        {
            if (pnode == null)
            {
                string nodename = "rooms";
                pnode = firstNode(_project, nodename);
                if (pnode == null)
                {
                    //there must be a root node, so we are creating it...
                    pnode = _project.DocumentElement.AppendChild(_project.CreateElement(nodename));
                }
            }
            if (_importfloorid == -1 && pnode != null)
            {
                XmlElement root = _project.CreateElement("floor");
                int id = newId();
                root.SetAttribute("id", id.ToString());
                root.SetAttribute("floorid", "0");
                root.SetAttribute("caption", CTranslate.Instance.Translate(imported_functions_name));
                root.SetAttribute("usergrps", "0");
                root.SetAttribute("visible", "False");
                root.SetAttribute("qc", "True");
                root.SetAttribute("gipc", "True");
                root.SetAttribute("gac", "True");
                pnode.AppendChild(root);
                _importfloorid = id;
            }
            return _importfloorid;
        }

        /// <summary>
        /// Now we are searching for all users that we imported. Here we have to 
        /// search and replace all shortcut-ids in all other objects. We change
        /// all ids to new ones and replace them.
        /// </summary>
        /// <returns>returns the whole list of users</returns>
        private XmlNodeList updateUsers()
        {
            XmlNode root = _bundle.DocumentElement;
            //collect child-nodes with the name "user"
            XmlNodeList userlist = _bundle.GetElementsByTagName("user");
            foreach (XmlNode userold in userlist)
            {
                int idnew = newId();
                string idnewS = idnew.ToString();
                string idoldS = ((XmlElement)userold).GetAttribute("id");

                ((XmlElement)userold).SetAttribute("id", idnewS);
                ((XmlElement)userold).SetAttribute("userid", "");

                //replace all shortcut1/2/3/4
                XmlNodeList elements = root.SelectNodes("//*[@shortcut1 = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("shortcut1", idnewS);
                }
                elements = root.SelectNodes("//*[@shortcut2 = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("shortcut2", idnewS);
                }
                elements = root.SelectNodes("//*[@shortcut3 = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("shortcut3", idnewS);
                }
                elements = root.SelectNodes("//*[@shortcut4 = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("shortcut4", idnewS);
                }
            }
            return userlist;
        }


        private XmlNodeList updateUsergrps()
        {
            //collect child-nodes with the name "usergrp"
            XmlNodeList usergrplist = _bundle.GetElementsByTagName("usergrp");
            //usergroups keep their ids (prepareAllIDs prefixed them): they replace the project's group of the same id
            foreach (XmlNode usergrp in usergrplist)
            {
                ((XmlElement)usergrp).SetAttribute("id", ((XmlElement)usergrp).GetAttribute("id").TrimStart('-'));
            }
            return usergrplist;
        }


        private XmlNodeList updateRooms()
        {
            XmlNode root = _bundle.DocumentElement;
            XmlNodeList roomlist = _bundle.GetElementsByTagName("room");
            foreach (XmlNode room in roomlist)
            {
                int idnew = newId();
                string idnewS = idnew.ToString();
                string idoldS = ((XmlElement)room).GetAttribute("id");

                //set a new id to the object...
                ((XmlElement)room).SetAttribute("id", idnewS);

                //make the change in all other objects...
                XmlNodeList elements = root.SelectNodes("//*[@room = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("room", idnewS);
                }
                elements = root.SelectNodes("//*[@sec_room = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("sec_room", idnewS);
                }

                //check if floorid exists
                string floorid = ((XmlElement)room).GetAttribute("floorid");
                if(floorid != "0" && root.SelectSingleNode("//*[@id = '" + floorid + "']") == null)
                {
                    ((XmlElement)room).SetAttribute("floorid", createImportFloor(null).ToString());
                }

                // set new id for imported roomdevices
                foreach(XmlNode child in room.ChildNodes)
                {
                    ((XmlElement)child).SetAttribute("id", newId().ToString());
                }
            }
            return roomlist;
        }

        private XmlNodeList updateRoomDevices()
        {
            XmlNode room_devices = _bundle.DocumentElement.SelectSingleNode("//roomdevices");
            if(room_devices != null)
            {
                foreach(XmlNode device in room_devices)
                {
                    ((XmlElement)device).SetAttribute("id", newId().ToString());
                }
                return room_devices.ChildNodes;
            }
            return null;
        }

        private XmlNodeList updateFloors()
        {
            XmlNode root = _bundle.DocumentElement;
            XmlNodeList floorlist = _bundle.GetElementsByTagName("floor");
            foreach (XmlNode floor in floorlist)
            {
                int idnew = newId();
                string idnewS = idnew.ToString();
                string idoldS = ((XmlElement)floor).GetAttribute("id");

                //set a new id to the object...
                ((XmlElement)floor).SetAttribute("id", idnewS);

                //make the change in all other objects...
                XmlNodeList elements = root.SelectNodes("//*[@floorid = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("floorid", idnewS);
                }
                elements = root.SelectNodes("//*[@floor = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("floor", idnewS);
                }

                //check if floorid exists
                string floorid = ((XmlElement)floor).GetAttribute("floorid");
                if (floorid != "0" && root.SelectSingleNode("//*[@id = '" + floorid + "']") == null)
                {
                    ((XmlElement)floor).SetAttribute("floorid", createImportFloor(null).ToString());
                }
            }
            return floorlist;
        }

        private XmlNodeList updateDevices()
        {
            XmlNode root = _bundle.DocumentElement;
            XmlNodeList devicelist = _bundle.GetElementsByTagName("device");
            foreach (XmlNode device in devicelist)
            {
                int idnew = newId();
                string idnewS = idnew.ToString();
                string idoldS = ((XmlElement)device).GetAttribute("id");

                ((XmlElement)device).SetAttribute("id", idnewS);
                string timeridoldS = ((XmlElement)device).GetAttribute("timerid");

                if (timeridoldS != null && !timeridoldS.Equals("") && !timeridoldS.Equals("0"))
                {
                    idnew = newTimerId();
                    string timeridnewS = idnew.ToString();

                    ((XmlElement)device).SetAttribute("timerid", timeridnewS);
                    //make the change in all other objects...
                    XmlNodeList elements = root.SelectNodes("//*[@timerid = '" + timeridoldS + "']");
                    foreach (XmlNode element in elements)
                    {
                        ((XmlElement)element).SetAttribute("timerid", timeridnewS);
                    }
                }

                //make the change in all other objects...
                XmlNodeList list = root.SelectNodes("//*[@deviceid = '" + idoldS + "']");
                foreach (XmlNode item in list)
                {
                    ((XmlElement)item).SetAttribute("deviceid", idnewS);
                }
            }
            return devicelist;
        }

        private XmlNodeList updateMenues()
        {
            XmlNodeList menulist = _bundle.GetElementsByTagName("menu");
            XmlNode root = _bundle.DocumentElement;
            foreach (XmlNode menu in menulist)
            {
                ((XmlElement)menu).SetAttribute("id", newId().ToString());
                //check if pageid exists
                string pageid = ((XmlElement)menu).GetAttribute("pageid");
                if (pageid != "0" && root.SelectSingleNode("//*[@id = '" + pageid + "']") == null)
                {
                    ((XmlElement)menu).SetAttribute("pageid", "0");
                }
            }
            return menulist;
        }

        private XmlNodeList updatePages()
        {
            XmlNodeList pagelist = _bundle.GetElementsByTagName("page");
            XmlNode root = _bundle.DocumentElement;
            foreach (XmlNode page in pagelist)
            {
                int idnew = newId();
                string idnewS = idnew.ToString();
                string idoldS = ((XmlElement)page).GetAttribute("id");

                ((XmlElement)page).SetAttribute("id", idnewS);

                //make the change in all other objects...
                XmlNodeList functionlist = root.SelectNodes("//*[@pageid = '" + idoldS + "']");
                foreach (XmlNode function in functionlist)
                {
                    ((XmlElement)function).SetAttribute("pageid", idnewS);
                }
            }
            return pagelist;
        }

        private XmlNodeList updateFunctions()
        {
            XmlNode root = _bundle.DocumentElement;
            XmlNodeList functionlist = _bundle.GetElementsByTagName("function");
            foreach (XmlNode function in functionlist)
            {
                int idnew = newId();
                string idnewS = idnew.ToString();
                string idoldS = ((XmlElement)function).GetAttribute("id");

                //set a new id to the object...
                ((XmlElement)function).SetAttribute("id", idnewS);

                //make the change in all other objects...
                XmlNodeList elements = root.SelectNodes("//*[@function = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("function", idnewS);
                }

                foreach (XmlNode child in function.ChildNodes)
                {
                    ((XmlElement)child).SetAttribute("id", newId().ToString());
                }
            }
            return functionlist;
        }

        private XmlNodeList updatePlugins()
        {
            XmlNode root = _bundle.DocumentElement;
            XmlNodeList pluginlist = _bundle.GetElementsByTagName("plugin");
            foreach (XmlNode plugin in pluginlist)
            {
                int idnew = newId();
                string idnewS = idnew.ToString();
                string idoldS = ((XmlElement)plugin).GetAttribute("id");

                XmlNodeList elements = root.SelectNodes("//*[@plugin1 = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("plugin1", idnewS);
                }
                elements = root.SelectNodes("//*[@plugin2 = '" + idoldS + "']");
                foreach (XmlNode element in elements)
                {
                    ((XmlElement)element).SetAttribute("plugin2", idnewS);
                }

                ((XmlElement)plugin).SetAttribute("id", idnewS);
            }
            return pluginlist;
        }

        private XmlNodeList updateBrowsers()
        {
            XmlNodeList browsers = _bundle.GetElementsByTagName("browser");
            foreach(XmlNode browser in browsers)
            {
                ((XmlElement)browser).SetAttribute("id", newId().ToString());
            }
            return browsers;
        }

        private XmlNodeList updateMyTouch()
        {
            XmlNodeList apps = _bundle.GetElementsByTagName("mytouchbtns");
            foreach (XmlNode app in apps)
            {
                ((XmlElement)app).SetAttribute("id", newId().ToString());
                foreach (XmlNode child in app.ChildNodes)
                {
                    ((XmlElement)child).SetAttribute("id", newId().ToString());
                }
            }
            return apps;
        }

        private XmlNodeList updateTerminals()
        {
            XmlNodeList terminals = _bundle.GetElementsByTagName("terminal");
            foreach(XmlNode terminal in terminals)
            {
                ((XmlElement)terminal).SetAttribute("id", newId().ToString());
            }
            return terminals;
        }

        /// <summary>
        /// loads the project-File
        /// </summary>
        /// <param name="pfad">path to the project-File</param>
        /// <returns>true if succeed</returns>
        private bool loadProject(string pfad)
        {
            XmlTextReader xtr = null;
            try
            {
                xtr = new XmlTextReader(pfad);
                if (xtr != null)
                {
                    xtr.XmlResolver = null;
                    xtr.WhitespaceHandling = WhitespaceHandling.None;
                    xtr.MoveToContent();              // add this line for version 1.3.0
                    _project.Load(xtr);
                    xtr.Close();
                    if (_project.DocumentElement.Name != "project")
                    {
                        throw new ArgumentException(CTranslate.Instance.Translate("#bundle_not_project_error"));
                    }
                }
            }
            catch (Exception e)
            {
                if (xtr != null) { xtr.Close(); }
                MessageBox.Show(e.Message, CTranslate.Instance.Translate("#bundle_load_project_error"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the project to the disk.
        /// </summary>
        /// <param name="pfad">the path to the project-File</param>
        /// <returns>true if succeed</returns>
        private bool saveProject(string pfad)
        {
            try
            {
                //save project...
                _project.Save(pfad);
                CLog.Msg.Log(CTranslate.Instance.Translate("#bundle_imported"));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, CTranslate.Instance.Translate("#bundle_save_project_error"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Load the bundle data from the file.
        /// </summary>
        /// <param name="pfad">the path to the file to load</param>
        /// <returns>true if succeed</returns>
        private bool loadBundle(string pfad)
        {
            XmlTextReader xtr = null;
            try
            {
                xtr = new XmlTextReader(pfad);
                if (xtr != null)
                {
                    xtr.XmlResolver = null;
                    xtr.WhitespaceHandling = WhitespaceHandling.None;
                    xtr.MoveToContent();              // add this line for version 1.3.0
                    _bundle.Load(xtr);
                    xtr.Close();
                    if (_bundle.DocumentElement.Name != "bundle")
                    {
                        throw new ArgumentException(CTranslate.Instance.Translate("#bundle_not_bundle_error"));
                    }
                    XmlNodeList list = _bundle.DocumentElement.SelectNodes("//*");
                    codic.Clear();
                    foreach(XmlNode node in list)
                    {
                        foreach (XmlAttribute att in ((XmlElement)node).Attributes)
                        {
                            if (att.Value.Contains("#Object-Type:#"))
                            {
                                if (codic.ContainsKey(att.Value))
                                {
                                    codic[att.Value].Add(att);
                                }
                                else
                                {
                                    codic.Add(att.Value, new List<XmlAttribute>() { att });
                                }
                            }
                        }
                    }
                    ImportForm dlg = new ImportForm(codic);
                    if (dlg.ShowDialog() == DialogResult.Cancel)
                    {
                        return false;
                    }
                    imported_functions_name = dlg.roomname;
                }
            }
            catch (Exception e)
            {
                if (xtr != null) { xtr.Close(); }
                MessageBox.Show(e.Message, CTranslate.Instance.Translate("#bundle_load_bundle_error"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// converts an XmlDocument-Object to a String
        /// </summary>
        /// <param name="doc">the XmlDocument to convert</param>
        /// <returns>doc as a String</returns>
        private string docToString(XmlDocument doc)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = true;
            writerSettings.OmitXmlDeclaration = true;

            StringBuilder resultString = new StringBuilder();

            using (XmlWriter writer = XmlWriter.Create(resultString, writerSettings))
            {
                doc.WriteTo(writer);
                writer.Flush();
            }
            return resultString.ToString();
        }

        /// <summary>
        /// safe integer parsing
        /// </summary>
        /// <param name="_text">the text to parse</param>
        /// <returns>the integer or 0 when not possible</returns>
        protected int parseInt(string _text)
        {
            try
            {
                return int.Parse(_text);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private int newId()
        {
            return ++_maxid;
        }

        private int getId()
        {
            return _maxid;
        }

        private int newTimerId()
        {
            return ++_maxtimerid + 1000000000;
        }

        private int getTimerId()
        {
            return _maxtimerid;
        }
    }

    //BibZIP part
    internal class BibZip
    {
        private static string zipPath = "BibZip\\";
        string fullZipPath = string.Empty;
        string filename = string.Empty;


        public BibZip(string filename, string basepath)
        {
            this.filename = filename;
            fullZipPath = Path.Combine(basepath, zipPath);
        }

        public string BibPath
        {
            get { return fullZipPath; }
        }

        public void AddToBib(string file)
        {
            if (File.Exists(file))
            {
                File.Copy(file, Path.Combine(fullZipPath, Path.GetFileName(file)), true);
            }
        }

        public void CreateBib()
        {

            try
            {
                if (Directory.Exists(fullZipPath))
                    RemoveBib();
                Directory.CreateDirectory(fullZipPath);
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void RemoveBib()
        {
            try
            {
                Directory.Delete(fullZipPath, true);
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message);

            }
        }


        public void CreateBibZip()
        {
            CreateBibFile(filename, null, BibPath);
        }

        private void CreateBibFile(string outPathname, string password, string folderName)
        {

            FileStream fsOut = File.Create(outPathname);
            ZipOutputStream zipStream = new ZipOutputStream(fsOut);

            zipStream.SetLevel(3); //0-9, 9 being the highest level of compression

            zipStream.Password = password;  // optional. Null is the same as not setting. Required if using AES.

            // This setting will strip the leading part of the folder path in the entries, to
            // make the entries relative to the starting folder.
            int folderOffset = folderName.Length + (folderName.EndsWith("\\") ? 0 : 1);

            CompressFolder(folderName, zipStream, folderOffset);

            zipStream.IsStreamOwner = true;
            // Makes the Close also Close the underlying stream
            zipStream.Close();
        }

        // Recurses down the folder structure
        private void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset)
        {
            string[] files = Directory.GetFiles(path);
            foreach (string filename in files)
            {
                FileInfo fi = new FileInfo(filename);
                string entryName = filename.Substring(folderOffset); // Makes the name in zip based on the folder
                entryName = ZipEntry.CleanName(entryName); // Removes drive from name and fixes slash direction
                ZipEntry newEntry = new ZipEntry(entryName);

                newEntry.DateTime = fi.LastWriteTime; // Note the zip format stores 2 second granularity
                // Specifying the AESKeySize triggers AES encryption. Allowable values are 0 (off), 128 or 256.
                // A password on the ZipOutputStream is required if using AES.
                if (zipStream.Password != null)
                {
                    newEntry.AESKeySize = 256;
                }

                // To permit the zip to be unpacked by built-in extractor in WinXP and Server2003, WinZip 8, Java, and other older code,
                // you need to do one of the following: Specify UseZip64.Off, or set the Size.
                // If the file may be bigger than 4GB, or you do not need WinXP built-in compatibility, you do not need either,
                // but the zip will be in Zip64 format which not all utilities can understand.
                newEntry.Size = fi.Length;

                zipStream.PutNextEntry(newEntry);

                // Zip the file in buffered chunks
                // the "using" will close the stream even if an exception occurs
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }
            string[] folders = Directory.GetDirectories(path);
            foreach (string folder in folders)
            {
                CompressFolder(folder, zipStream, folderOffset);
            }
        }

        public void ExtractBibZip()
        {
            ExtractZip(filename, null, BibPath);
        }

        private static bool IsInFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }


        private void ExtractZip(string archiveFilenameIn, string password, string outFolder)
        {
            ZipFile zf = null;
            try
            {
                FileStream fs = File.OpenRead(archiveFilenameIn);
                zf = new ZipFile(fs);
                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password;     // AES encrypted entries are handled automatically
                }
                foreach (ZipEntry zipEntry in zf)
                {
                    if (!zipEntry.IsFile)
                    {
                        continue;           // Ignore directories
                    }
                    String entryFileName = zipEntry.Name;

                    // Manipulate the output filename here as desired.
                    String fullZipToPath = Path.GetFullPath(Path.Combine(outFolder, entryFileName));
                    if (!IsInFolder(outFolder, fullZipToPath))
                    {
                        continue;           // Ignore entries outside the output folder
                    }
                    byte[] buffer = new byte[4096];     // 4K is optimum
                    Stream zipStream = zf.GetInputStream(zipEntry);
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // Unzip file in buffered chunks. This is just as fast as unpacking to a buffer the full size
                    // of the file, but does not waste memory.
                    // The "using" will close the stream even if an exception occurs.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true;
                    zf.Close();
                }
            }
        }
    }
}
