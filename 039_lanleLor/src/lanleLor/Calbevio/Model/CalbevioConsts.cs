/*
 * Property-name keys for reading the boot version and the serial.
 */
namespace lanleLor.Calbevio.Model
{
    internal static class CalbevioConsts
    {
        internal const string BootVersionProperty = "PID_BOOT_VERSION";
        internal const string WesaVersionSerialProperty = "PID_WESA_SERIAL";
    }
}
