/*
 * Reads and writes the XML update description: an Update element holding an Assemblies element
 * whose CoreAssembly, PluginAssembly and ExternalAssembly children each carry File and Version
 * attributes, an optional Metadata element and a Cultures list. ParseUpdateDescription builds an
 * UpdateDescription from a stream and merges external entries into the core list.
 * DumpUpdateDescription writes the three groups back under the same element names, so a dumped
 * document parses again with external entries folded into the core list.
 */
namespace lanleLor.Update
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using lanleLor.Base.ToBeReviewed;
    using lanleLor.Base.Interfaces;
    using lanleLor.Base.Updates;
    using lanleLor.Utils;

    /// <summary>
    /// Update description docs parser.
    /// </summary>
    public static class UpdateDescriptionParser
    {
        /// <summary>
        /// Element and attribute names shared by the reader and the writer; changing one changes
        /// the document format on both sides.
        /// </summary>
        public const string Update = "Update";
        public const string Assemblies = "Assemblies";
        public const string CoreAssembly = "CoreAssembly";
        public const string PluginAssembly = "PluginAssembly";
        public const string ExternalAssembly = "ExternalAssembly";
        public const string Cultures = "Cultures";
        public const string Culture = "Culture";
        public const string Metadata = "Metadata";
        public const string File = "File";

        public static UpdateDescription ParseUpdateDescription(Stream inputStream)
        {
            var root = XDocument.Load(inputStream);

            // External entries come after the core ones in the same list and keep their
            // ExternalAssemblyDescription type; plugin entries stay in their own list.
            return new UpdateDescription
            {
                CoreAssembliesDescriptions = GetAssemblyDescriptions<AssemblyDescription>(root, CoreAssembly)
                    .Concat(GetAssemblyDescriptions<ExternalAssemblyDescription>(root, ExternalAssembly)).Cast<IAssemblyDescription>().ToList(),
                PluginAssembliesDescriptions = GetAssemblyDescriptions<AssemblyDescription>(root, PluginAssembly).Cast<IAssemblyDescription>().ToList(),
            };
        }

        /// <summary>
        /// Builds one assembly element. Duplicate cultures are dropped by Distinct, and a null
        /// Metadata.Info is written as an empty Info attribute.
        /// </summary>
        private static XElement GenerateXElement<T>(T assemblyDescription, string rootName)
            where T : AssemblyDescription
        {
            var cultures = new XElement(Cultures);
            foreach (var culture in assemblyDescription.Cultures.Distinct())
            {
                cultures.Add(new XElement(Culture,
                    new XAttribute(File, ((IFileDescription)culture).File),
                    new XAttribute("Name", ((IDescription)culture).Name)));
            }

            return new XElement(rootName,
                new XAttribute(File, assemblyDescription.File),
                new XAttribute("Version", assemblyDescription.Version),
                new XElement(Metadata, new XAttribute("Info", assemblyDescription.Metadata.Info ?? string.Empty)),
                cultures);
        }

        public static void DumpUpdateDescription(IEnumerable<IAssemblyDescription> coreAssemblyDescriptions, IEnumerable<IAssemblyDescription> pluginAssemblyDescriptions, IEnumerable<IAssemblyDescription> externalAssemblyDescriptions, Stream outputStream)
        {
            var root = new XDocument();
            var update = new XElement(UpdateDescriptionParser.Update);
            var assemblies = new XElement(Assemblies);

            // A null group is skipped, so passing null writes no elements of that kind. Each
            // element must be an AssemblyDescription, or the foreach cast throws
            // InvalidCastException.
            if (coreAssemblyDescriptions != null)
            {
                foreach (AssemblyDescription coreAssemblyDescription in coreAssemblyDescriptions)
                {
                    assemblies.Add(GenerateXElement(coreAssemblyDescription, CoreAssembly));
                }
            }

            if (pluginAssemblyDescriptions != null)
            {
                foreach (AssemblyDescription pluginAssemblyDescription in pluginAssemblyDescriptions)
                {
                    assemblies.Add(GenerateXElement(pluginAssemblyDescription, PluginAssembly));
                }
            }

            if (externalAssemblyDescriptions != null)
            {
                foreach (AssemblyDescription externalAssemblyDescription in externalAssemblyDescriptions)
                {
                    assemblies.Add(GenerateXElement(externalAssemblyDescription, ExternalAssembly));
                }
            }

            update.Add(assemblies);
            root.Add(update);
            root.Save(outputStream);
            outputStream.Flush();
        }

        /// <summary>
        /// Uses Descendants at every level, so matching elements are found at any depth below
        /// Update and Assemblies, not only as direct children. A missing File or Version attribute
        /// throws NullReferenceException, and a malformed version string throws from
        /// System.Version.
        /// </summary>
        private static List<T> GetAssemblyDescriptions<T>(
            XDocument updateDescriptionDoc,
            string type) where T : IAssemblyDescription, new()
        {
            return updateDescriptionDoc
                    .Descendants(UpdateDescriptionParser.Update)
                    .Descendants(Assemblies)
                    .Descendants(type)
                    .Select(
                        assembly =>
                        {
                            var description = new T
                            {
                                File = assembly.Attribute(File).Value,
                                Version = new System.Version(assembly.Attribute("Version").Value),
                            };

                            var metadataNode = assembly.Descendants(Metadata);
                            // Metadata is null when the element has none; SingleOrDefault throws
                            // when there is more than one.
                            description.Metadata = metadataNode.Select(
                                metatadata => new Metadata
                                    {
                                        Info = metatadata.Attribute("Info").Value
                                    }).SingleOrDefault();
                            var culture = assembly.Descendants(Cultures).Descendants(Culture);
                            // Cultures is left as a deferred query over the XML, so it is re-run
                            // on each enumeration and yields new objects each time.
                            description.Cultures = culture.Select(
                                cultureElement => new AssemblyDescription
                                    {
                                        Name = cultureElement.Attribute("Name").Value,
                                        File = cultureElement.Attribute(File).Value
                                    });

                            return description;
                        }).ToList();
        }
    }
}
