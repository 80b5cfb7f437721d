using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json.Linq;
using Velvalin.Datatypes;

namespace Velvalin.OutputFiles
{
    /// <summary>
    /// Writes the quad client's part of the upload: the project file (XML and JSON), the merged
    /// template icons and language texts and the client's design and XAML content.
    /// </summary>
    internal static class Client
    {
        internal const string ProjectFile = Systems.ClientDir + "project.xml";
        internal const string ProjectJsonFile = Systems.ClientDir + "project.json";
        internal const string TemplatesLanguageFile = Systems.ClientDir + "templates_lang.xml";
        internal const string ProjectLanguageFile = "language.xml";

        /// <summary>
        /// Merges the icon archives of the project's templates into one archive per design (empty when no template has one):
        /// templates\data\&lt;id&gt;\&lt;design&gt;\&lt;prefix&gt;&lt;id&gt;_icons&lt;suffix&gt;.zip
        /// becomes client\&lt;design&gt;\&lt;prefix&gt;icons&lt;suffix&gt;.zip.
        /// </summary>
        internal static void MergeIcons(ICollection<Template> templates, string prefix, string suffix)
        {
            foreach (string design in Design.Designs)
            {
                var sources = templates
                    .Select(t => Path.Combine(Program.TemplatePath, "data", t.ID, design, prefix + t.ID + "_" + Program.IconsArchive + suffix + Program.IconsArchiveExtension))
                    .Where(File.Exists).ToList();
                string target = Systems.ClientDir + design + "\\" + prefix + Program.IconsArchive + suffix + Program.IconsArchiveExtension;
                FileIO.MergeArchives(sources, target);
                Systems.Files.Add(target);
            }
        }

        /// <summary>
        /// Writes the client's project file with all parts of the project.
        /// </summary>
        internal static void WriteProject(ICollection<Floor> rootFloors)
        {
            Logger.LogInfo("WRITE client project with " + rootFloors.Count + " root floor(s)");
            FileIO.CheckDirectory(Program.OutputPath + Systems.ClientDir);
            using (XmlTextWriter xml = new XmlTextWriter(Program.OutputPath + ProjectFile, Encoding.UTF8))
            {
                xml.Formatting = System.Xml.Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("project");
                xml.WriteAttributeString("design", Design.ID.ToString());
                General.Write(xml);
                Versions.Write(xml);
                Usergroups.Write(xml);
                Users.Write(xml);
                Terminals.Write(xml);
                BuildingStructure.Write(xml);
                xml.WriteStartElement("room_device_groups");
                BuildingStructure.WriteDeviceGroups(xml);
                xml.WriteEndElement();
                xml.WriteStartElement("function_device_groups");
                Functions.WriteDeviceGroups(xml);
                xml.WriteEndElement();
                Devices.Write(xml);
                Menus.Write(xml);
                MyTouch.Write(xml);
                Browsers.Write(xml);
                xml.WriteEndElement();
                xml.WriteEndDocument();
            }
            Systems.Files.Add(ProjectFile);
        }

        /// <summary>
        /// Writes the client's project file in JSON.
        /// </summary>
        internal static void WriteJsonProject()
        {
            JObject project = new JObject();
            project.Add("design", Design.ID.ToString());
            General.Write(project);
            Versions.Write(project);
            Usergroups.Write(project);
            Users.Write(project);
            Terminals.Write(project);
            BuildingStructure.Write(project);
            JArray roomGroups = new JArray();
            BuildingStructure.WriteDeviceGroups(roomGroups);
            project.Add("room_device_groups", roomGroups);
            JArray functionGroups = new JArray();
            Functions.WriteDeviceGroups(functionGroups);
            project.Add("function_device_groups", functionGroups);
            Devices.Write(project);
            Menus.Write(project);
            MyTouch.Write(project);
            Browsers.Write(project);

            FileIO.CheckDirectory(Program.OutputPath + Systems.ClientDir);
            File.WriteAllText(Program.OutputPath + ProjectJsonFile, project.ToString(Newtonsoft.Json.Formatting.Indented), Encoding.UTF8);
            Systems.Files.Add(ProjectJsonFile);
        }

        /// <summary>
        /// Joins the language texts of the project's templates (templates\data\&lt;id&gt;\&lt;id&gt;_lang.xml)
        /// under one root element.
        /// </summary>
        internal static void MergeLanguageResources(ICollection<Template> templates)
        {
            var sources = templates.Select(t => Path.Combine(Program.TemplatePath, "data", t.ID, t.ID + "_lang.xml")).Where(File.Exists).ToList();
            if (sources.Count == 0)
            {
                return;
            }
            XmlDocument merged = new XmlDocument();
            XmlElement root = merged.CreateElement("language");
            merged.AppendChild(root);
            foreach (string source in sources)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(source);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    root.AppendChild(merged.ImportNode(node, true));
                }
            }
            merged.Save(Program.OutputPath + TemplatesLanguageFile);
            Systems.Files.Add(TemplatesLanguageFile);
        }

        /// <summary>
        /// Copies the project's own texts (quadconfig\language.xml) to the client.
        /// </summary>
        internal static void CopyProjectLanguage()
        {
            string source = Path.Combine(Program.ProjectPath, ProjectLanguageFile);
            if (File.Exists(source))
            {
                string target = Systems.ClientDir + ProjectLanguageFile;
                FileIO.CopyFile(source, Program.OutputPath + target);
                Systems.Files.Add(target);
            }
        }

        /// <summary>
        /// Copies the content of each used design folder of the client (quad\client\design_n) to the upload.
        /// </summary>
        internal static void CopyDesignContent()
        {
            foreach (string design in Design.Designs)
            {
                string source = Path.Combine(Program.ClientPath, design);
                if (Directory.Exists(source))
                {
                    FileIO.CopyDirectory(source, Program.OutputPath + Systems.ClientDir + design, true);
                }
            }
        }

        /// <summary>
        /// Copies the client's XAML component and common icon archives to the upload.
        /// </summary>
        internal static void CopyXamlComponents()
        {
            foreach (string archive in new[] { Program.XamlComponentsArchive, Program.XamlCommonIconsArchive })
            {
                string source = Path.Combine(Program.ClientPath, archive);
                if (File.Exists(source))
                {
                    FileIO.CopyFile(source, Program.OutputPath + Systems.ClientDir + archive);
                    Systems.Files.Add(Systems.ClientDir + archive);
                }
            }
        }
    }
}
