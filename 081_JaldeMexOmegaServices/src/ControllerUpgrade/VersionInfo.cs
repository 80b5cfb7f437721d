/*
 * Version text and id read from the firmware manifest.
 */
namespace JaldeMex.Omega.Services.ControllerUpgrade
{
    public class VersionInfo
    {
        public string Version { get; set; }
        public string VersionId { get; set; }
    }
}
