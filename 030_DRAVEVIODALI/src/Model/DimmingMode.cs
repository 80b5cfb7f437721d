/*
 * How an item responds: switching, dimming or blinking, coded 0–2.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum DimmingMode : int 
    {

        Switching = 0,

        Dimming = 1,

        Blinking = 2
    }
}
