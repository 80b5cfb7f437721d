/*
 * Binary on/off state, with Off as 0 and On as 1.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum OnOffStatus : int
    {
        Off = 0,

        On = 1
    }
}
