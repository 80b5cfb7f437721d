/*
 * Contract for locating executables on the machine: one method resolves a path from a keyword, and
 * the other returns the default browser's path.
 */
namespace JaldeMex.Omega.Common.Controls.Helpers
{
    public interface IDefaultPathHelper
    {
        /// <summary>
        /// Executes a DOS command to find the file path.
        /// </summary>
        /// <param name="path">The keyword used to find path.</param>
        /// <returns>The found path.</returns>
        string FindExecutable(string path);

        /// <summary>
        /// Get Browser exe.
        /// </summary>
        /// <returns>The path to the system browser.</returns>
        string GetStandardBrowserPath();
    }
}
