/*
 * Equalizer modes, numbered in declaration order: MOVIE is 0 and TV is 4.
 */
namespace ObdaLio.Common.Enums
{
    public enum AlexaSupportedEqualizerModes
    {
        MOVIE,
        MUSIC,
        NIGHT,
        SPORT,
        TV
    }
}
