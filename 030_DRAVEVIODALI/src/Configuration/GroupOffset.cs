/*
 * First group number of each block of groups: 0, 7 and 14.
 */
namespace DRAVEVIO.DALI.Configuration
{
    public enum GroupOffset : int
    {
        Groups0To6 = 0,

        Groups7To13 = 7,

        Groups14To15 = 14
    }
}
