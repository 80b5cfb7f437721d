using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Updates;
using lanleLor.Utils;

namespace lanleLor.Update
{
    /// <summary>
    /// One assembly of an update description: its file, version, description text and cultures.
    /// </summary>
    public class AssemblyDescription : IAssemblyDescription
    {
        public string File { get; set; }
        public string Name { get; set; }
        public System.Version Version { get; set; }
        public string UserFriendlyName { get; set; }
        public Metadata Metadata { get; set; }
        public IEnumerable<IAssemblyDescription> Cultures { get; set; } = new IAssemblyDescription[0];
        public AssemblyState AssemblyState { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// An extracted assembly passes when its file exists and is a loadable .NET assembly.
        /// </summary>
        public bool Validate(IUpdateConfiguration updateConfiguration)
        {
            try
            {
                if (!System.IO.File.Exists(File))
                    return false;
                AssemblyName.GetAssemblyName(File);
                return true;
            }
            catch (BadImageFormatException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        protected bool Equals(AssemblyDescription other)
        {
            return string.Equals(File, other.File, StringComparison.OrdinalIgnoreCase) && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((AssemblyDescription)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((File != null ? File.ToLowerInvariant().GetHashCode() : 0) * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }

        public override string ToString() => $"{File} {Version}";
    }

    /// <summary>
    /// An assembly not built with the tool (third-party) that is shipped with it.
    /// </summary>
    public class ExternalAssemblyDescription : AssemblyDescription
    {
    }
}
