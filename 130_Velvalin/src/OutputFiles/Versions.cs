/*
 * Builds the info section of a project output, listing every project plugin and template with its
 * type, id, name and version. Both Write overloads first call SetVersions, which clears the shared
 * static list and refills it from Plugins and Templates. They then emit the same data as XML child
 * elements or as a JSON array, so each call reflects the current project state.
 */
using Newtonsoft.Json.Linq;
using Velvalin.Datatypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace Velvalin.OutputFiles
{
    public static class Versions
    {
        private static List<VersionInfo> list = new List<VersionInfo>();
        static Versions()
        {
            // The read-only wrapper shares the underlying list, so List shows every later rebuild
            // without being recreated.
            Versions.List = new ReadOnlyCollection<VersionInfo>(Versions.list);
        }
        public static ReadOnlyCollection<VersionInfo> List { get; private set; }

        internal static void Write(XmlTextWriter xml)
        {
            SetVersions();
            xml.WriteStartElement("info");
            foreach (var item in List)
            {
                // The element name is the lowercased enum name; for example, AddonType.Addon
                // becomes addon and AddonType.Template becomes template.
                xml.WriteStartElement(item.AddonType.ToString().ToLower());
                xml.WriteAttributeString("id", item.Identifier);
                xml.WriteAttributeString("name", item.Name);
                xml.WriteAttributeString("version", item.Version);
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
        }
        internal static void Write(JObject project)
        {
            SetVersions();
            var versionsArray = new JArray();
            foreach (var item in Versions.List)
            {
                var itemObject = new JObject();
                itemObject.Add("type", item.AddonType.ToString().ToLower());
                itemObject.Add("id", item.Identifier);
                itemObject.Add("name", item.Name);
                itemObject.Add("version", item.Version);

                versionsArray.Add(itemObject);
            }

            // JObject.Add throws if the project already has an info property.
            project.Add("info", versionsArray);
        }
        private static void SetVersions()
        {
            list.Clear();
            foreach (var plugin in Plugins.ProjectPlugins)
            {
                var name = plugin.Name;
                var instance = Plugins.Instances.FirstOrDefault(x => x.Parent == plugin.ID);
                if (instance != null)
                    name = instance.Caption;
                // The name starts as the plugin's own name, is replaced by the first matching
                // instance's caption, and then by the package display name whenever a package
                // exists, so the package name wins.
                if (plugin.Package != null)
                    name = plugin.Package.DisplayName;
                // The version falls back to the package version only when the plugin's own version
                // is null or whitespace; with no package it becomes null.
                var item = new VersionInfo(
                    AddonType.Addon, 
                    plugin.ID, 
                    name, 
                    String.IsNullOrWhiteSpace(plugin.Version) ? plugin.Package?.Version : plugin.Version);

                list.Add(item);
            }

            foreach (var template in Templates.ProjectTemplates)
                list.Add(new VersionInfo(AddonType.Template, template.ID, template.Name, template.Version));
            // Sorting uses VersionInfo's own comparison to order the mixed list of addons and
            // templates.
            list.Sort();
        }
    }
}
