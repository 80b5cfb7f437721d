/*
 * Lists the assembly descriptions of an update, split into cultures, core, plugin and overall
 * assemblies, plus core update info.
 */
using System.Collections.Generic;
using lanleLor.Base.Updates;

namespace lanleLor.Base.Interfaces
{
	public interface IUpdateDescription
	{
		List<IAssemblyDescription> Cultures { get; }
		CoreAssembliesUpdateInfo CoreAssembliesUpdate { get; set; }
		List<IAssemblyDescription> CoreAssembliesDescriptions { get; }
		List<IAssemblyDescription> PluginAssembliesDescriptions { get; }
		List<IAssemblyDescription> AssembliesDescriptions { get; }
	}
}
