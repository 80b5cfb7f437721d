/*
 * Describes one library file that a plugin package lists in its XML. The name and deployment flags
 * come from the element's attributes, and the version and last-write time come from the file on
 * disk. Equality and ordering compare name, then version, then timestamp.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

using de.cyteza.config_lib.Core;

namespace de.cyteza.config_lib.Addons
{
    public sealed class Dependency : IComparable<Dependency>, IEquatable<Dependency>
    {
        public const string Directory = "lib";

        public Dependency(string id, string basePath, XmlReader xml)
        {
            PluginID = id;
            Name = xml.GetAttribute("name");
            Location = xml.Name;
            Deployment = GetDependencyDeployment( xml.GetAttribute("deployment"));
            // The path is base path, then element name, then file name: base P, element lib and
            // name x.dll give P\lib\x.dll.
            string file = Path.Combine(Path.Combine(basePath, this.Location), Name);
            this.InitializeFrom(file);
        }

        public string PluginID { get; private set; }

        public string Name { get; private set; }

        public DateTime Timestamp { get; private set; }

        public Version Version { get; private set; }

        public Deployment Deployment { get; private set; }

        public string Location { get; private set; }

        public bool IsAssembly { get; private set; }

        public int CompareTo(Dependency other)
        {
            if (this.Name != other.Name)
                return this.Name.CompareTo(other.Name);
            if (this.Version != other.Version)
                return this.Version.CompareTo(other.Version);
            return this.Timestamp.CompareTo(other.Timestamp);
        }

        public bool Equals(Dependency other)
        {
            if (other == null)
                return false;
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            Dependency dependency = obj as Dependency;
            if (dependency == null)
                return false;
            return this.Equals(dependency);
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode()
                ^ this.Version.GetHashCode()
                ^ this.Timestamp.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Dependency: [{0}] [{1}] [{2}] \"{3}\" [{4}] [{5}]", Name, Version, Timestamp, Location, Deployment, PluginID);
        }

        private Deployment GetDependencyDeployment(string value)
        {
            Deployment deployment = Deployment.None;
            // When the text is missing or unparsable, TryParse sets the out value to the enum's
            // zero value, replacing the None initializer. A comma-separated list of names combines
            // flags.
            Enum.TryParse<Deployment>(value, out deployment);
            return deployment;
        }

        private void InitializeFrom(string file)
        {
            if (!File.Exists(file))
            {
                // A missing file still yields a dependency with the current time and version 0.0,
                // so any real file version compares above it. IsAssembly stays false.
                Timestamp = DateTime.Now;
                Version = new Version();
            }
            else
            {
                string ext = Path.GetExtension(file);
                // The check is case-sensitive, so an upper-case extension counts as not an
                // assembly, and CheckDependency then compares timestamps instead.
                IsAssembly = ext == ".dll" || ext == ".exe";
                Timestamp = File.GetLastWriteTime(file);

                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(file);
                Version = new Version(fileVersion.FileMajorPart, fileVersion.FileMinorPart, fileVersion.FileBuildPart);
            }
        }
    }
}
