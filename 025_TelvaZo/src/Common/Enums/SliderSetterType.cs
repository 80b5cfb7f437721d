/*
 * Lists the slider setter shapes: linear or round.
 */
namespace TelvaZo.Common.Enums
{
    public enum SliderSetterType
    {
        Linear,
        Round
    }
}
