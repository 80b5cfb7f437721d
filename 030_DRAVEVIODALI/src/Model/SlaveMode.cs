/*
 * Addressing mode for a slave: irrelevant, by slave or by group.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum SlaveMode : int
    {
        Irrelevant = 0,

        SlaveAddressing = 1,

        GroupAddressing = 2
    }
}
