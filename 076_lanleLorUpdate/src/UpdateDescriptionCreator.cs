using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Updates;
using lanleLor.Update.Interfaces;

namespace lanleLor.Update
{
    using Version = System.Version;

    public class UpdateDescriptionCreator
    {
        private readonly ILocalAssemblyProvider _localAssemblyProvider;

        public UpdateDescriptionCreator(ILocalAssemblyProvider assemblyProvider)
        {
            _localAssemblyProvider = assemblyProvider;
        }

        /// <summary>
        /// Returns null when the assembly has no concrete IPluginDescription type; the first match
        /// in GetTypes order is used, and Activator.CreateInstance needs it to have a public
        /// parameterless constructor.
        /// </summary>
        public T GetDescription<T>(Assembly assembly, BrandingMode mode)
            where T: AssemblyDescription, new()
        {
            var pluginType =
                assembly.GetTypes().FirstOrDefault(
                    t => typeof (IPluginDescription).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract);
            if (pluginType == null)
            {
                return null;
            }

            var desc = (IPluginDescription)Activator.CreateInstance(pluginType);

            var fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            // File keeps the full assembly location here, unlike the path overload, which stores
            // only the file name, and Cultures is left unset; new Version throws on a FileVersion
            // that is not a plain dotted number list such as 1.2.3.4.
            var assemblyDescription = new T
                                          {
                                              File = assembly.Location,
                                              Version =
                                                  fvi.FileVersion != null ? new Version(fvi.FileVersion) : new Version("0.0.0.0"),
                                              Metadata = GetMetadata(fvi, desc, mode),
                                              UserFriendlyName = desc.GetPluginDescription(mode)
                                          };

            return assemblyDescription;
        }

        public T GetDescription<T>(string file, IPluginDescription pluginDescription = null, BrandingMode branding = BrandingMode.Tool)
            where T: AssemblyDescription, new()
        {
            var fvi = FileVersionInfo.GetVersionInfo(file);
            // The provider supplies candidate cultures for the file's folder, and
            // GetCultureDescriptions keeps only those whose satellite file exists.
            var cultures = _localAssemblyProvider.LookForCultureInfos(Path.GetDirectoryName(file));
            var assemblyDescription = new T
                                          {
                                              File = Path.GetFileName(file),
                                              Version =
                                                  fvi.FileVersion != null ? new Version(fvi.FileVersion) : new Version("0.0.0.0"),
                                              Metadata = GetMetadata(fvi, pluginDescription, branding),
                                              Cultures = GetCultureDescriptions(file, cultures)

                                          };

            return assemblyDescription;
        }

        /// <summary>
        /// A plugin description takes precedence: with one, Info is its text for the given
        /// branding; without one, Info is the Comments field of the version resource.
        /// </summary>
        private static Metadata GetMetadata(FileVersionInfo fvi, IPluginDescription description = null, BrandingMode branding = BrandingMode.Tool)
        {
            if (description != null)
            {
                return new Metadata { Info = description.GetPluginDescription(branding) };
            }
            return new Metadata { Info = fvi.Comments };
        }

        /// <summary>
        /// For C:\App\Tool.dll with cultures de and fr, this keeps each culture whose
        /// C:\App\de\Tool.resources.dll exists and records it with Name de and File
        /// de\Tool.resources.dll; the result is a lazy query, so the existence checks run only when
        /// it is enumerated.
        /// </summary>
        private static IEnumerable<IAssemblyDescription> GetCultureDescriptions(string file, IEnumerable<CultureInfo> cultureInfos)
        {
            var directory = Path.GetDirectoryName(file);
            var localizedFile = Path.ChangeExtension(Path.GetFileName(file), "resources.dll");
            return
                cultureInfos.Where(
                    cultureInfo => File.Exists(Path.Combine(Path.Combine(directory, cultureInfo.Name), localizedFile))).Select(
                        cultureInfo => new AssemblyDescription { Name = cultureInfo.Name, File = Path.Combine(cultureInfo.Name, localizedFile)});
        }
    }
}
