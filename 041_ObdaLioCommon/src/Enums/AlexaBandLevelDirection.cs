/*
 * Direction of a band level change: UP is 0 and DOWN is 1.
 */
namespace ObdaLio.Common.Enums
{
    [System.Serializable]
    public enum AlexaBandLevelDirection
    {
        UP,

        DOWN
    }
}
