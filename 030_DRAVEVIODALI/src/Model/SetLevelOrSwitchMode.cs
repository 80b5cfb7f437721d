/*
 * Chooses between setting a level (0) and switching on/off (1).
 */
namespace DRAVEVIO.DALI.Model
{
    public enum SetLevelOrSwitchMode : int
    {
        SetLevel = 0,

        SwitchOnOff = 1
    }
}
