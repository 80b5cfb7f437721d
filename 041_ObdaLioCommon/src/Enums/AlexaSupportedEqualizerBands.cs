/*
 * Equalizer bands, numbered in declaration order: BASS 0, MIDRANGE 1, TREBLE 2.
 */
namespace ObdaLio.Common.Enums
{
    public enum AlexaSupportedEqualizerBands 
    {
        BASS,

        MIDRANGE,

        TREBLE,
    }
}
