/*
 * Resolves the folder one level above this source file's folder, computing it once through Lazy on
 * the first read of Value.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Cyteza.Kim.KimGenerator
{
    /// <summary>
    /// Know the path of this repository
    /// </summary>
    public static class KimGeneratorRootPath
    {
        private static readonly Lazy<string> RootPath = new Lazy<string>(CalculatePath);
        /// <summary>
        /// CallerFilePath is filled in by the compiler, so the path is where the source lay when
        /// the assembly was built.
        /// </summary>
        private static string GetSourceFilePathName([CallerFilePath] string? callerFilePath = null) => callerFilePath ?? string.Empty;

        private static string CalculatePath()
        {
            var generatorFolder = Path.GetDirectoryName(GetSourceFilePathName()) ?? throw new InvalidOperationException();
            return Path.Combine(generatorFolder, "../");
        }

        /// <summary>
        /// Gets the path
        /// </summary>
        public static string Value => RootPath.Value;
    }
}
