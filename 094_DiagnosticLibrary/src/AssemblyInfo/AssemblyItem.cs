/*
 * Records an assembly's simple name, version string and local file path. When no file location can
 * be read, IsAnonymous is set to true and Path stays null.
 */
using System;
using System.Reflection;

namespace DiagnosticLibrary.AssemblyInfo
{
    public class AssemblyItem
    {
        public AssemblyItem(Assembly assembly)
        {
            IsAnonymous = false;
            Name = assembly.GetName().Name;
            Version = assembly.GetName().Version.ToString();

            try
            {
                Path = new Uri(assembly.EscapedCodeBase).LocalPath;
            }
            catch (Exception e) when (e is NotSupportedException || e is ArgumentNullException)   // a dynamic assembly: Mono gives it no code base
            {
                IsAnonymous = true;
            }
        }

        public bool IsAnonymous { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }

        public string Path { get; private set; }
    }
}
