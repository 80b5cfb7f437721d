/*
 * Lists the four sensor choices offered for selection.
 */
namespace lanleLor.Calbevio.ViewModels
{
    public enum SensorSelection
    {
        Left,
        Center,
        Right,
        Twilight
    }
}
