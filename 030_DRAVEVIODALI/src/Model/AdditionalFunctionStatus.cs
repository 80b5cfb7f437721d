/*
 * Status of an additional function; the value 1 has no name.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum AdditionalFunctionStatus : int
    {
        Inactive = 0,
        Standby = 2,
        Active = 3,
        BasisBrightness = 4,
        Empty = 5,
        None = 6
    }
}
