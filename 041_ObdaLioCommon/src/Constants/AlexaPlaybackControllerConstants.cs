/*
 * Playback controller directive names, each equal to its constant's name. Unlike the other
 * controller constants, no property names are listed.
 */
namespace ObdaLio.Common.Constants
{
    public class AlexaPlaybackControllerConstants
    {
        public const string Play = "Play";
        public const string Pause = "Pause";
        public const string Stop = "Stop";
        public const string StartOver = "StartOver";
        public const string Previous = "Previous";
        public const string Next = "Next";
        public const string Rewind = "Rewind";
        public const string FastForward = "FastForward";
    }
}
