/*
 * Stand-in for the engineering program's native plug-in installer (Cyteza.Ets.Compatibility, a
 * mixed-mode library not in the code base). It installs a plug-in by copying it into the plug-in
 * folder of the current user (LocalApplicationData/CYTEZA/ETS6/PlugIns). A DLL must be a .NET
 * assembly and an MSI must be an OLE compound file, else the call throws. Both return false when
 * the same file is already installed ("needs no installation").
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cyteza.Ets.Compatibility
{
    public static class PluginInstaller
    {
        private static readonly byte[] CompoundFileSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        public static string PlugInDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CYTEZA", "ETS6", "PlugIns"); }
        }

        /// <summary>
        /// Installs a plug-in assembly; with force it is copied even when the same file is installed.
        /// </summary>
        public static bool InstallDll(string path, bool force)
        {
            // Throws BadImageFormatException when the file is no .NET assembly.
            AssemblyName.GetAssemblyName(path);
            return Install(path, force);
        }

        public static bool InstallMsi(string path)
        {
            var header = new byte[CompoundFileSignature.Length];
            using (var stream = File.OpenRead(path))
            {
                if (stream.Read(header, 0, header.Length) != header.Length || !header.SequenceEqual(CompoundFileSignature))
                {
                    throw new InvalidDataException(string.Format("'{0}' is not a Windows Installer package.", path));
                }
            }
            return Install(path, false);
        }

        private static bool Install(string path, bool force)
        {
            Directory.CreateDirectory(PlugInDirectory);
            var target = Path.Combine(PlugInDirectory, Path.GetFileName(path));
            if (!force && File.Exists(target) && File.ReadAllBytes(target).SequenceEqual(File.ReadAllBytes(path)))
            {
                return false;
            }
            File.Copy(path, target, true);
            return true;
        }
    }
}
