/*
 * Reads a text project file into flat lists of HS_CObject and HS_Room and sorts the objects into
 * two GroupFolder trees. The constructor runs the whole load. ReadFromHS3 keeps only the lines
 * inside section markers, and LoadFromHS3 splits each line on '|' and dispatches on the numeric
 * record code. Each object's backslash path is then turned into nested folders by
 * FindFolderOrAppendObject. The same object instance sits both in the flat list, which backs the
 * lookups by ID, and in a folder tree.
 */
using Selsatia.QC.Floorplan;

using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selsatia.QC.Floorplan
{
    /// <summary>
    /// Tree node in which SubList holds the child folders and cytezaObjs holds the objects placed
    /// directly in this folder.
    /// </summary>
    public class GroupFolder
    {
        // order
        public int No { get; set; }
        public string Name { get; set; }
        public List<GroupFolder> SubList { get; set; }
        public List<HS_CObject> cytezaObjs { get; set; }
        public HS_CObject cytezaObj { get; set; }

        public GroupFolder()
        {
            SubList = new List<GroupFolder>();
            cytezaObjs = new List<HS_CObject>();
            cytezaObj = null;
        }
    }

    public class HSProjectParser
    {
        /// <summary>
        /// Every parsed object, in file order; CObjectByID searches this list.
        /// </summary>
        private List<HS_CObject> CObjectList;
        private List<HS_Room> RoomList;

        /// <summary>
        /// Root for 11001 records. Its name is fixed in the constructor, while CytezaObjects, the
        /// root for 11002 records, keeps a null Name.
        /// </summary>
        public GroupFolder InternalObjects;
        public GroupFolder CytezaObjects;

        public HSProjectParser(string projectFile)
        {
            RoomList = new List<HS_Room>();
            CObjectList = new List<HS_CObject>();
            InternalObjects = new GroupFolder();
            InternalObjects.Name = "interne Objekte";
            CytezaObjects = new GroupFolder();
            // A missing file is not an error; the parser just keeps empty lists and folders.
            if (File.Exists(projectFile))
                LoadFromHS3(projectFile);
        }

        /// <summary>
        /// Handles one path segment per call: it finds or creates a child folder for each segment
        /// that still has text after it, and adds the object to the folder of the last such
        /// segment, since the final segment is the object's own name. For "A\B\C", a call on the
        /// root finds or creates A and recurses with "B\C", which finds or creates B under A, and B
        /// receives the object. The returned folder is the one at this call's level (A here), not
        /// the one holding the object.
        /// </summary>
        private GroupFolder FindFolderOrAppendObject(GroupFolder startFolder, string path, HS_CObject cObj)
        {
            string name;
            string left = null;
            GroupFolder target = null;

            if (path.Count(c => c == '\\') >= 1)
            {
                name = path.Split('\\')[0];
                left = path.Substring(path.IndexOf('\\')+1);
            }
            else
            {
                // A path with no backslash names only the object, so the object goes into
                // startFolder itself.
                name = path;
            }
            foreach (GroupFolder f in startFolder.SubList)
            {
                // Folders are matched only when a rest remains, by exact case-sensitive name, and
                // the first match wins.
                if (left != null && f.Name == name)
                {
                    target = f;
                    break;
                }
            }
            if (target == null && left != null) // we got no existing folder and have a path left, so we have to create a new folder
            {
                target = new GroupFolder();
                target.Name = name;
                startFolder.SubList.Add(target);
            }
            // Recursion needs a backslash after the first character of the rest; otherwise the
            // rest is the object name and the object lands in target.
            if (left != null && left.IndexOf('\\') > 0)
            {// if we have still a path use recursion
                FindFolderOrAppendObject(target, left, cObj);
            }
            else
            {
                if (target == null)
                    target = startFolder;
                target.cytezaObjs.Add(cObj);
            }
            return target;
        }

        /// <summary>
        /// Linear search that returns the first room with the ID, or null. Any later room with the
        /// same ID is never returned.
        /// </summary>
        public HS_Room RoomByID(int id)
        {
            foreach (var hsRoom in RoomList)
            {
                if (hsRoom.ID == id) return hsRoom;
            }
            return null;
        }

        /// <summary>
        /// Same linear lookup over objects by TagID, returning the first match or null.
        /// </summary>
        public HS_CObject CObjectByID(int id)
        {
            foreach (var hsCObject in CObjectList)
            {
                if (hsCObject.TagID == id) return hsCObject;
            }
            return null;
        }

        /// <summary>
        /// Splits at the last backslash: "A\B\C" gives path "A\B" and name "C", and text with no
        /// backslash gives an empty path with the whole text as the name.
        /// </summary>
        private void SetFullPath(string _newPath, HS_CObject obj)
        {
            string _sPath = "";
            string _sName = "";
            string[] parts = _newPath.Split('\\');
            if (parts.Length > 1)
                _sPath = string.Join("\\", parts, 0, parts.Length - 1);
            if (parts.Length > 0)
                _sName = parts[parts.Length - 1];
            obj.SetFullPath(_sPath, _sName);
        }

        /// <summary>
        /// read the lines between the section markers of the selected backup file
        /// </summary>
        private List<string> ReadFromHS3(string _path)
        {
            List<string> hs_content = new List<string>();

            using (FileStream fSource = new FileStream(_path, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader readFile = new StreamReader(fSource, Encoding.Default))
                {
                    string hs_line;
                    bool sectionOpen = false;

                    // Both marker pairs toggle the same flag, and the marker lines themselves are
                    // never kept, nor is any text outside a section.
                    while ((hs_line = readFile.ReadLine()) != null)
                    {
                        if (hs_line.StartsWith("<@START") || hs_line.StartsWith("99999"))
                            sectionOpen = true;
                        else if (hs_line.StartsWith("<@END>") || hs_line.StartsWith("99991"))
                            sectionOpen = false;
                        else if (sectionOpen)
                            hs_content.Add(hs_line);
                    }
                }
            }

            return hs_content;
        }

        /// <summary>
        /// Returns 0 for null or non-numeric text, so a bad ID field reads as ID 0 instead of
        /// throwing.
        /// </summary>
        private int parseInt(string text)
        {
            int ret = 0;
            if (int.TryParse(text, out ret))
                return ret;
            return 0;
        }

        /// <summary>
        /// Load whole data from HS file
        /// </summary>
        /// <param name="path">filename</param>
        private void LoadFromHS3(string path)
        {
            HS_CObject cObj;
            List<string> parts;

            var hs_content = ReadFromHS3(path);

            for (int i = 0; i < hs_content.Count; i++)
            {
                // Fields are 0-based: field 0 is the record code, 1 the tag ID, 2 the backslash
                // path, and 14 the address, which is read only when the line has at least 15
                // fields.
                parts = hs_content[i].Split('|').ToList();

                if (parts.Count() > 0)
                {
                    // int.Parse throws a FormatException when a kept line's first field is not a
                    // number, and that aborts the constructor.
                    switch (int.Parse(parts[0]))
                    {
                        case 11001: // Interne Objekte
                            cObj = new HS_CObject();
                            cObj.LinkType = HSLinkType.HSCObject;
                            cObj.TagID = parseInt(parts[1]);
                            if (parts.Count > 14)
                                cObj.Address = parts[14];
                            // FullPath must be built before the folder insertion below, which
                            // reads it.
                            SetFullPath(parts[2], cObj);
                            CObjectList.Add(cObj);
                            FindFolderOrAppendObject(InternalObjects, cObj.FullPath, cObj);
                            break;

                        case 11002: // EIB Objekte
                            cObj = new HS_CObject();
                            cObj.TagID = parseInt(parts[1]);
                            cObj.LinkType = HSLinkType.HSCObject;
                            SetFullPath(parts[2], cObj);
                            if (parts.Count > 14)
                                cObj.Address = parts[14];
                            CObjectList.Add(cObj);
                            FindFolderOrAppendObject(CytezaObjects, cObj.FullPath, cObj);
                            break;
                        
                        // Raum
                        case 999006:
                            HS_Room r = new HS_Room();
                            r.LinkType = HSLinkType.HSRoom;
                            r.ID = 1;
                            r.Name = "Test";
                            RoomList.Add(r);
                            break;

                        // Other record codes are ignored.
                        default:
                            break;
                    }
                }
            }
        }
    }
}
