/*
 * Property name strings for the boot version and the serial value.
 */
namespace Extension.Calbevio.Model
{
    static class CalbevioConsts
    {
        internal const string BootVersionProperty = "PID_BOOT_VERSION"; 
        internal const string WesaVersionSerialProperty = "PID_WESA_SERIAL"; 
    }
}
