/*
 * Reports whether updates may proceed. The model argument is not read, so every call returns true.
 */
namespace Cyteza.Ets5.Setup
{

    /// <summary>
    /// The class <c>UpdateHelper</c>
    /// This class contains methods for update prerequisites.
    /// </summary>
    static class UpdateHelper
    {
        /// <summary>
        /// Checks if all update prerequisites are fulfilled.
        /// </summary>
        /// <returns>Returns true if all prerequisites for updates are fulfilled.</returns>
        /// <remarks>Currently deactivated.</remarks>
        public static bool ValidateUpdatePrerequisites(Model model)
        {
            return true;
        }
    }
}
