/*
 * Decides which DLL files in a folder count as loadable extensions. It first filters on file-name
 * lists and then inspects the assembly's types by reflection. GetPlugins passes each DLL path
 * through IslanleLorPlugin, which rejects cheaply on existence, name prefix, the core list, the
 * black list and the extension allow list. Only names that pass all of these are loaded with
 * Assembly.LoadFrom. All list checks are exact, case-sensitive file-name matches against the
 * static arrays.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace lanleLor.Extensibility
{
	public class AssemblyClassificator
	{
		#region DLL loading black list
		/// <summary>
		/// Names here are rejected by IslanleLorPlugin before any reflection, even if the same name
		/// were on the extension list.
		/// </summary>
		public static readonly string[] AssemblyLoaderBlackList = { "Autofac.dll",
																		"Caliburn.Micro.dll",
																		"CookComputing.XmlRpcV2.dll",
																		"CsvHelper.dll",
																		"Microsoft.AspNet.SignalR.Client.dll",
																		"PcapDotNet.Packets.dll",
																		"PcapDotNet.Core.Extensions.dll",
																		"PcapDotNet.Core.dll",
																		"PcapDotNet.Base.dll",
																		"DiscoveryLibrary.dll",
																		"NUnit3.TestAdapter.dll",
																		"xunit.runner.visualstudio.testadapter.dll",
																		"DALIModel.dll",
																		"DiscoveryLibrary.dll",
																		"DocumentFormat.OpenXml.dll",
																		"FodyDependencyInjection.dll",
																		"Ionic.Zip.dll",
																		"log4net.dll",
																		"netstandard.dll",
																		"OxyPlot.dll",
																		"OxyPlot.Wpf.dll",
																		"WPFToolkit.Extended.dll",
																		"Extension.AnalogDevice.dll",
																		"Extension.DALI.dll",
																		"Extension.Hvac.dll",
																		"Extension.LightDevices.dll",
		};
		#endregion

		#region DLL Lists
		private static readonly string[] ToolCoreDlls = { "Base.dll",
															"Communication.dll",
															"CommunicationModel.dll",
															"Configuration.dll",
															"Extensibility.dll",
															"GUI.dll",
															"Ip.dll",
															"Log.dll",
															"SBus.dll",
															"Update.dll",
															"Utils.dll",
															"Tool.Version.dll",
		};

		/// <summary>
		/// Allow list: a DLL can only become a plugin if its file name appears here exactly, e.g.
		/// "Extension.Aax.dll" passes this step but "extension.aax.dll" does not.
		/// </summary>
		private static readonly string[] lanleLorExtensionDlls = { "Extension.Aax.dll",
																	"Extension.Aes.dll",
																	"Extension.Bci.dll",
																	"Extension.Dgns.dll",
																	"Extension.Dgs.dll",
																	"Extension.Dgsx.dll",
																	"Extension.Dlrx.dll",
																	"Extension.EnOcean.dll",
																	"Extension.Fca.dll",
																	"Extension.Fccs.dll",
																	"Extension.Hcc.dll",
																	"Extension.Jra.dll",
																	"Extension.Lks.dll",
																	"Extension.Lrs.dll",
																	"Extension.NGFC.dll",
																	"Extension.Sahs.dll",
																	"Extension.Ses.dll",
																	"Extension.Sugu.dll",
																	"Extension.Svs.dll",
																	"Extension.Uds.dll",
																	"Extension.Vcs.dll",
																	"Extension.Wss.dll",
																	"Extension.Calbevio.dll",
		};
		#endregion DLL Lists
		#region Classification
		private const string DllFilePattern = "*.dll";
		/// <summary>
		/// "." makes Path.Combine in GetPlugins point at the directory itself, so plugins are
		/// searched beside the given path.
		/// </summary>
		private const string ExtensionsSubDirectory = ".";
		/// <summary>
		/// The cheap name checks run first, so an assembly is loaded into the AppDomain only for
		/// names on the extension list. Both reflection checks must succeed, and because of
		/// &amp;&amp; the plugin-description check runs only after an IExtension implementation was
		/// found.
		/// </summary>
		public bool IslanleLorPlugin(string file)
		{
			if (File.Exists(file) is false)
			{
				return false;
			}

			string filename = Path.GetFileName(file);

			if (filename.StartsWith("Cyteza") || filename.StartsWith("Microsoft.") || filename.StartsWith("System."))
			{
				return false;
			}

			if (ToolCoreDlls.Contains(filename) || AssemblyLoaderBlackList.Contains(filename))
			{
				return false;
			}

			if (!lanleLorExtensionDlls.Contains(filename))
			{
				return false;
			}

			var containsExtensionDefinition = CheckIfAssemblyContainsImplementation<IExtension>(file) && CheckIfAssemblyContainsPluginDescription(file);
			if (containsExtensionDefinition is false)
			{
				Logger.GetLogger().LogDebug(null, $"Assembly {file} does not have any extensions defined.");
			}

			return containsExtensionDefinition;
		}

		/// <summary>
		///     Checks if the given assembly is a lanleLorCore assembly.
		/// </summary>
		/// <param name="file">The file path of the DLL</param>
		public bool IslanleLorCoreAssembly(string file)
		{
			// IslanleLorPlugin returns false for every core-list name, so this is true exactly
			// when the file name is on the core list.
			return IsExternalAssembly(file) is false && IslanleLorPlugin(file) is false;
		}

		/// <summary>
		/// Checks if the specified file is an external assembly
		/// </summary>
		/// <param name="file">The absolute path to the assembly</param>
		/// <returns>True if the file is an external assembly</returns>
		public bool IsExternalAssembly(string file)
		{
			// Only the file name is compared, so a core-list name in any directory counts as
			// internal.
			return !ToolCoreDlls.Contains(Path.GetFileName(file));
		}

		private bool CheckIfAssemblyContainsImplementation<T>(string pathToassembly)
		{
			try
			{
				// Any load or type-inspection failure, including an exception from GetTypes in the
				// overload, is logged and reported as false.
				var assembly = Assembly.LoadFrom(pathToassembly); // .LoadFile load without resolving dependencies!
				return CheckIfAssemblyContainsImplementation<T>(assembly);
			}
			catch (Exception ex)
			{
				Logger.GetLogger().LogDebug(null, $"Assembly {pathToassembly} could not be loaded or inspected: {ex}");
				return false;
			}
		}

		public bool CheckIfAssemblyContainsPluginDescription(string file)
		{
			var assembly = Assembly.LoadFrom(file);
			var types = assembly.GetTypes();
			// Interfaces and abstract classes are excluded, so at least one concrete type
			// assignable to IPluginDescription is required; the IExtension check below applies the
			// same rule.
			return types.FirstOrDefault(t => typeof(IPluginDescription).IsAssignableFrom(t) && t.IsInterface is false && t.IsAbstract is false) != null;
		}

		public bool CheckIfAssemblyContainsImplementation<T>(Assembly assembly)
		{
			var types = assembly.GetTypes();
			return types.Any(t => typeof(T).IsAssignableFrom(t) && t.IsInterface is false && t.IsAbstract is false);
		}

		/// <summary>
		///     Enumerates the files contained in the extensions directory.
		/// </summary>
		/// <returns>A string list of absolute file paths.</returns>
		public IEnumerable<string> GetPlugins(string path)
		{
			string dir = Path.GetDirectoryName(path.Replace("file:///", string.Empty));

			// Null comes back when the path has no directory part, such as a root. Otherwise the
			// result is lazy, so filtering and any assembly loads happen only as the caller
			// enumerates.
			return dir == null
				? null
				: Directory.EnumerateFiles(Path.Combine(dir.Replace("file:///", string.Empty), ExtensionsSubDirectory), DllFilePattern).Where(IslanleLorPlugin);
		}
		#endregion
	}
}
