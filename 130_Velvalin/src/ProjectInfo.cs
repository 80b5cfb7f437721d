/*
 * Reads name and version details from an assembly's metadata, by default the assembly containing
 * this class, exposed through the shared Current instance. Version strings are cut from the
 * assembly version by a field count. Text attributes fall back to an empty string or a derived
 * value when the attribute is absent.
 */
using System;
using System.IO;
using System.Reflection;

namespace Velvalin
{
    class ProjectInfo
    {
        public ProjectInfo()
        {
            // GetExecutingAssembly here is the assembly that contains ProjectInfo.
            assembly = Assembly.GetExecutingAssembly();
        }
        public ProjectInfo(Assembly assembly)
        {
            this.assembly = assembly;
        }

        private Assembly assembly;
        /// <summary>
        /// Created once when the type is initialised; Program takes its Name and FullVersion from
        /// here.
        /// </summary>
        private static ProjectInfo currentProject = new ProjectInfo();
        public static ProjectInfo Current { get { return currentProject; } }

        public string Name
        {
            get
            {
                return Title;
            }
        }
        public string Version
        {
            get
            {
                int fields = 2;
                return Release(fields);
            }
        }
        public string CompleteVersion
        {
            get
            {
                int fields = 3;
                return Release(fields);
            }
        }
        public string FullVersion
        {
            get
            {
                int fields = 4;
                return Release(fields);
            }
        }
        public string Title
        {
            get
            {
                var attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    var titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (!string.IsNullOrEmpty(titleAttribute.Title))
                        return titleAttribute.Title;
                }
                // When no title attribute exists or its text is empty, the file name of the
                // assembly's code base is used without its extension.
                return Path.GetFileNameWithoutExtension(assembly.CodeBase);
            }
        }
        public string Release(int fields)
        {
            // Clamps the field count to the range 0 to 4, so -1 becomes 0 and 7 becomes 4.
            int f = fields < 0 ? 0 : fields > 4 ? 4 : fields;
            return assembly.GetName().Version.ToString(f);
        }
        public int Revision
        {
            get { return assembly.GetName().Version.Revision; }
        }
        public Version AssemblyVersion
        {
            get { return assembly.GetName().Version; }
        }
        public string CustomVersion
        {
            get
            {
                AssemblyName assemblyName = assembly.GetName();
                return string.Format("{0}.{1}.{2:D4}{3:D2}", assemblyName.Version.Major, assemblyName.Version.Minor, assemblyName.Version.Build, assemblyName.Version.Revision);
            }
        }
        public string InfoVersion
        {
            get
            {
                var attributes = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
                // Without an informational version attribute, the two-field Version is returned.
                if (attributes.Length == 0)
                    return Version;
                return ((AssemblyInformationalVersionAttribute)attributes[0]).InformationalVersion;
            }
        }
        public string AssemblyName
        {
            get { return assembly.GetName().Name; }
        }
        public string Description
        {
            get
            {
                var attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }
        public string Product
        {
            get
            {
                var attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }
        public string Company
        {
            get
            {
                var attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        public string Copyright
        {
            get
            {
                var attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }
    }
}
