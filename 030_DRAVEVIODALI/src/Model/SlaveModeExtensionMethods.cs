/*
 * Maps a slave mode to a one-letter tag: "G" for group addressing, "S" for slave addressing, and
 * an empty string for Irrelevant or any other value.
 */
namespace DRAVEVIO.DALI.Model
{
    public static class SlaveModeExtensionMethods
    {
        public static string Render(this SlaveMode slaveMode)
        {
            switch (slaveMode)
            {
                case SlaveMode.Irrelevant:
                    return string.Empty;
                case SlaveMode.GroupAddressing:
                    return "G";
                case SlaveMode.SlaveAddressing:
                    return "S";
                default:
                    return string.Empty;
            }
        }
    }
}
