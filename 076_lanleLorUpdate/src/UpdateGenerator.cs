/*
 * Writes an update description file that lists the main application executable and, depending on
 * branding, its plugin assemblies. The public Generate creates the output file beside the
 * executing assembly and passes the stream to the private Generate. That method describes
 * Application.exe, asks AssemblyClassificator for plugin files and lets HandlePluginData load each
 * one and add its description. UpdateDescriptionParser.DumpUpdateDescription then serializes both
 * lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Base.Updates;
using lanleLor.Extensibility;
using lanleLor.Update.Interfaces;

namespace lanleLor.Update
{
    public class UpdateGenerator
    {
        private readonly AssemblyClassificator _assemblyClassificator;
        private readonly UpdateDescriptionCreator _updateDescriptionCreator;
        private static readonly Logger Log = Logger.GetLogger();
        private static readonly List<string> Exceptions = new List<string>
                                                              {
                                                                  "FodyDependencyInjection.dll",
                                                                  "LauncherLogger.dll",
                                                                  "xunit.abstractions.dll",
                                                                  "xunit.runner.reporters.net452.dll",
                                                                  "xunit.runner.utility.net452.dll",
                                                                  "xunit.runner.visualstudio.testadapter.dll",
                                                                  "Microsoft.VisualStudio.QualityTools.UnitTestFramework.dll",
                                                                  "Microsoft.TeamFoundation.Common.dll",
                                                                  "Microsoft.CSharp.dll",
                                                                  "Microsoft.Dynamic.dll",
                                                                  "Microsoft.Expression.Drawing.dll",
                                                                  "Microsoft.Expression.Interactions.dll",
                                                                  "Microsoft.Practices.Prism.dll",
                                                                  "Microsoft.Scripting.dll",
                                                                  "Microsoft.Windows.Shell.dll",
                                                                  "OxyPlot.dll",
                                                                  "OxyPlot.Wpf.dll",
                                                                  "Autofac.dll",
                                                                  "Caliburn.Micro.dll",
                                                                  "CookComputing.XmlRpcV2.dll",
                                                                  "CsvHelper.dll",
                                                                  "DocumentFormat.OpenXml.dll",
                                                                  "Ionic.Zip.dll",
                                                                  "System.Windows.Interactivity.dll",
                                                                  "WPFToolkit.Extended.dll",
                                                                  "RibbonControlsLibrary.dll"
                                                              };

        public UpdateGenerator(AssemblyClassificator assemblyClassificator, ILocalAssemblyProvider assemblyProvider)
        {
            _assemblyClassificator = assemblyClassificator;

            _updateDescriptionCreator = new UpdateDescriptionCreator(assemblyProvider);
        }

        private void Generate(string lanleLorPath, Stream outputStream, BrandingMode branding)
        {
            // The application entry goes through the path overload with no plugin description, so
            // its Metadata Info comes from the version resource Comments, whatever the branding.
            var assemblyDescriptions = new List<IAssemblyDescription>
                                           {
                                               _updateDescriptionCreator.GetDescription<AssemblyDescription>(
                                                   Path.Combine(lanleLorPath, UpdateConsts.ApplicationAssembly))
                                           };
            var pluginAssemblyDescriptions = new List<IAssemblyDescription>();
            foreach (var file in _assemblyClassificator.GetPlugins(Path.Combine(lanleLorPath, UpdateConsts.ApplicationAssembly)))
            {
                HandlePluginData(branding, pluginAssemblyDescriptions, file);
            }

            // For Basic branding the plugin list stays empty, so only the application entry is
            // written.
            UpdateDescriptionParser.DumpUpdateDescription(assemblyDescriptions, pluginAssemblyDescriptions, null, outputStream);
        }

        /// <summary>
        /// Filters by branding before loading anything: Basic adds no plugins, Diagnostics admits
        /// only four named extension files (exact, case-sensitive file name match), and every other
        /// mode admits each plugin file.
        /// </summary>
        private void HandlePluginData(BrandingMode branding, List<IAssemblyDescription> pluginAssemblyDescriptions, string file)
        {
            if (branding == BrandingMode.Basic)
            {
                return;
            }

            if (branding == BrandingMode.Diagnostics && !(
                new[] {
                    "Extension.DALI.dll",
                    "Extension.DeviceData.dll",
                    "Extension.Dgsx.dll",
                    "Extension.LightDevices.dll" }).Contains(Path.GetFileName(file)))
            {
                return;
            }

            // Any failure while loading the file, scanning its types or building the description
            // is caught, so that plugin is left out of the list and the loop continues with the
            // next file.
            try
            {
                // LoadFrom loads the plugin into the current application domain so its types can
                // be scanned and instantiated; the search for a concrete IPluginDescription
                // matches the one in UpdateDescriptionCreator, and a file without one is skipped.
                var assembly = Assembly.LoadFrom(file);
                var pluginType =
                    assembly.GetTypes().FirstOrDefault(
                        t => typeof(IPluginDescription).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract);
                if (pluginType == null)
                {
                    return;
                }

                var desc = (IPluginDescription)Activator.CreateInstance(pluginType);

                // The description instance is passed on, so the entry's Metadata Info carries the
                // plugin's own text for this branding instead of the file Comments.
                pluginAssemblyDescriptions.Add(_updateDescriptionCreator.GetDescription<AssemblyDescription>(file, desc, branding));
            }
            catch (Exception)
            {
            }
        }

        private static bool InExceptionsList(string fileName, IEnumerable<string> exceptions)
        {
            return exceptions.FirstOrDefault(i => fileName.ToLower().Contains(i.ToLower())) != null;
        }

        public void Generate(string lanleLorPath, BrandingMode branding, string fileName = "UpdateDescription.xml")
        {
            // The output file goes in the executing assembly's folder, not under lanleLorPath, and
            // File.Create overwrites an existing file of the same name; the name defaults to
            // UpdateDescription.xml.
            var fileStream =
                File.Create(
                    Path.Combine(
                        Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath),
                        fileName));
            Generate(lanleLorPath, fileStream, branding);
            fileStream.Close();
        }
    }
}
