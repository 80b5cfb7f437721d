/*
 * Describes controllers by type and hardware generation and declares how their firmware updates
 * are found and fetched. Every lookup is scoped by a ControllerEnvironmentType. GetUpdateVersion
 * needs only the environment, while IsUpdateAvailable and GetUpdateFiles also take the controller
 * and hardware types. GetUpdateFiles returns the image bytes and file name through out parameters,
 * so a caller can check availability first and then fetch and write the image under that name. One
 * hardware value stands for several physical generations across both controller types.
 */
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;

namespace JaldeMex.Omega.Services.ControllerUpgrade
{
    /// <summary>
    /// Enum of the controller type
    /// </summary>
    public enum ControllerType
    {
        /// <summary>
        /// HomeLYnk.
        /// </summary>
        HomeLYnk,

        /// <summary>
        /// SpaceLYnk.
        /// </summary>
        SpaceLYnk
    }

    /// <summary>
    /// Enum of the controller hardware type
    /// </summary>
    public enum ControllerHardwareType
    {
        /// <summary>
        /// Declared first, so it is the value 0 that any unassigned ControllerHardwareType field or
        /// default value holds.
        /// </summary>
        Unknown,
        /// <summary>
        /// HomeLYnk-HW1.
        /// </summary>
        HW1,
        /// <summary>
        /// HomeLynk-HW2 OR HomeLYnk-HW3 OR SpaceLYnk-HW2.
        /// </summary>
        HW2and3
    }

    /// <summary>
    /// IControllerFirmwareImage interface.
    /// </summary>
    public interface IControllerFirmwareImage
    {
        /// <summary>
        ///     Get the update firmware version fo the controller
        /// </summary>
        /// <param name="environment">Environment: Production, QA, Test and Pre-Production</param>
        /// <returns>VersionInfo: The update firmware version info of the controller.</returns>
        VersionInfo GetUpdateVersion(ControllerEnvironmentType environment);

        /// <summary>
        ///     Is update new firmware version available.
        /// </summary>
        /// <param name="environment">Environment: Production, QA, Test and Pre-Production</param>
        /// <param name="controlleType">ControllerType: HomeLYnk or SpaceLYnk</param>
        /// <param name="controllerHardwareType"> ControllerHardwareType: HomeLYnk-HW1 or HomeLynk-HW2 OR HomeLYnk-HW3 OR SpaceLYnk-HW2</param>
        /// <returns>Boolean: True if the new firmware version is available, else False.</returns>
        bool IsUpdateAvailable(ControllerEnvironmentType environment, ControllerType controlleType,
            ControllerHardwareType controllerHardwareType);

        /// <summary>
        ///     Get the controller upgrade files (imgFileData and imgFileName)
        /// </summary>
        /// <param name="environment">Environment: Production, QA, Test and Pre-Production</param>
        /// <param name="controlleType">ControllerType: HomeLYnk or SpaceLYnk</param>
        /// <param name="controllerHardwareType"> ControllerHardwareType: HomeLYnk-HW1 or HomeLynk-HW2 OR HomeLYnk-HW3 OR SpaceLYnk-HW2</param>
        /// <param name="imgFileData">Output: The content/Bytes array of the img (firmware) file</param>
        /// <param name="imgFileName">Output: The name of the img (firmware) file</param>
        void GetUpdateFiles(ControllerEnvironmentType environment, ControllerType controlleType,
            ControllerHardwareType controllerHardwareType, out byte[] imgFileData, out string imgFileName);
    }
}
