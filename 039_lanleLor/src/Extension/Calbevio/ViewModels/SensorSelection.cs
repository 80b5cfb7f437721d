/*
 * Selects one of four sensors: left, center, right or twilight.
 */
namespace Extension.Calbevio.ViewModels
{
    public enum SensorSelection 
    {
        Left,
        Center,
        Right,
        Twilight
    }
}
