/*
 * Holds an update's core and plugin assembly descriptions, a culture list derived from them, and
 * an unselected core-assemblies update entry. The combined AssembliesDescriptions view is rebuilt
 * from the two source lists on every read. The culture list is computed once from that view at
 * construction, so both lists must be assigned before it. ToString renders each entry as one line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Updates;
using lanleLor.Update.Interfaces;

namespace lanleLor.Update
{
    public class UpdateDescription : IUpdateDescription
    {
        /// <summary>
        /// Built anew on each read, plugins first and then core, skipping a null list; with 2
        /// plugins and 3 core entries the result has 5 items, and changing the returned list leaves
        /// both source lists unchanged.
        /// </summary>
        public List<IAssemblyDescription> AssembliesDescriptions
        {
            get
            {
                IEnumerable<IAssemblyDescription> assemblies = new IAssemblyDescription[0];
                if (PluginAssembliesDescriptions != null)
                {
                    assemblies = assemblies.Concat(PluginAssembliesDescriptions);
                }
                if (CoreAssembliesDescriptions != null)
                {
                    assemblies = assemblies.Concat(CoreAssembliesDescriptions);
                }
                return assemblies.ToList();
            }
        }

        public List<IAssemblyDescription> CoreAssembliesDescriptions { get; set; }

        public List<IAssemblyDescription> PluginAssembliesDescriptions { get; set; }

        public List<IAssemblyDescription> Cultures { get; set; }

        public CoreAssembliesUpdateInfo CoreAssembliesUpdate { get; set; }

        /// <summary>
        /// Only the core-assemblies entry is set here; the description lists stay null until
        /// assigned.
        /// </summary>
        public UpdateDescription()
        {
            CoreAssembliesUpdate = new CoreAssembliesUpdateInfo
            {
                Name = "Core Assemblies",
                Selected = false
            };
        }

        public UpdateDescription(ILocalAssemblyProvider localAssemblyProvider, IUpdateDescription availableUpdates)
            : this()
        {
            // Both lists are what the local provider returns for the server's lists;
            // InitializeCultures must run after these two assignments because it reads them
            // through AssembliesDescriptions.
            CoreAssembliesDescriptions = localAssemblyProvider.GetAssembliesToUpdate(availableUpdates.CoreAssembliesDescriptions);
            PluginAssembliesDescriptions = localAssemblyProvider.GetAssembliesToUpdate(availableUpdates.PluginAssembliesDescriptions);
            InitializeCultures();
        }

        private void InitializeCultures()
        {
            List<IAssemblyDescription> updatedCultures = new List<IAssemblyDescription>();
            // Gathers the culture entries of each assembly that has any; an assembly whose
            // Cultures is null or empty is skipped.
            foreach (IEnumerable<IAssemblyDescription> cultures in from assembly in AssembliesDescriptions
                                                                   where assembly.Cultures != null && assembly.Cultures.Any()
                                                                   select assembly.Cultures)
            {
                updatedCultures.AddRange(cultures);
            }
            // Keeps one new entry per distinct name, holding only the name; if one assembly lists
            // de and fr and another de, the result is de and fr.
            Cultures = (from cultureNames in (from c in updatedCultures
                                              select c.Name).Distinct()
                        select new AssemblyDescription
                        {
                            Name = cultureNames
                        }).Cast<IAssemblyDescription>().ToList();
        }

        /// <summary>
        /// Writes one line per entry, in the order core, plugins, cultures, each with its file and
        /// version; a null list adds nothing.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            if (CoreAssembliesDescriptions != null)
            {
                foreach (IAssemblyDescription item in CoreAssembliesDescriptions)
                {
                    builder.Append($"Name: {item.File}, version: {item.Version}").Append(System.Environment.NewLine);
                }
            }
            if (PluginAssembliesDescriptions != null)
            {
                foreach (IAssemblyDescription plugin in PluginAssembliesDescriptions)
                {
                    builder.Append($"Name: {plugin.File}, version: {plugin.Version}").Append(System.Environment.NewLine);
                }
            }
            if (Cultures != null)
            {
                foreach (IAssemblyDescription culture in Cultures)
                {
                    builder.Append($"Name: {culture.File}, version: {culture.Version}").Append(System.Environment.NewLine);
                }
            }
            return builder.ToString();
        }
    }
}
