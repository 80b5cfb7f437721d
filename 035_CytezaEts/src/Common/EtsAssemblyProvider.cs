using System;
using System.Reflection;

namespace Cyteza.Ets.Common
{
    /// <summary>
    /// Provides access to the relevant ETS assemblies.
    /// </summary>
    internal static class EtsAssemblyProvider
    {
        /// <summary>
        /// Gets the ETS standard assembly.
        /// </summary>
        public static Assembly EtsAssembly => LazyAssembly.Value;

        /// <summary>
        /// Gets the ets entry assembly, which is the outermost process executing.
        /// </summary>
        public static Assembly EtsEntryAssembly => LazyEntryAssembly.Value;

        private static readonly Lazy<Assembly> LazyAssembly = new Lazy<Assembly>(() => Assembly.GetAssembly(typeof(EtsAssemblyProvider)));

        private static readonly Lazy<Assembly> LazyEntryAssembly = new Lazy<Assembly>(Assembly.GetEntryAssembly);
    }
}
