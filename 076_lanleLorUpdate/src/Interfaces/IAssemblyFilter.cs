using lanleLor.Base.Interfaces;

namespace lanleLor.Update.Interfaces
{
    /// <summary>
    /// Interface used by the class DynamicLibraryLoader as a filter to specify which assemblies have to be loaded.
    /// </summary>
    public interface IAssemblyFilter
    {
        /// <summary>
        /// Determines, if the given assembly fits the criteria.
        /// </summary>
        /// <param name="assemblyDescription"></param>
        /// <returns>True if the assembly fits the criteria.</returns>
        bool ConsiderAssembly(IAssemblyDescription assemblyDescription);
    }
}
