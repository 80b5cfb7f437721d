/*
 * Hands out colours from a fixed ten-colour palette in order and wraps back to the start. The lock
 * makes reading and advancing the position one atomic step across threads.
 */
using System.Windows.Media;

namespace lanleLor.Utils
{
    public class ColorSequence
    {
        private readonly object _lock = new object();
        /// <summary>
        /// Each instance has its own position, so every new sequence starts at the first colour.
        /// </summary>
        private int _iterator;

        public static readonly Color[] InternalBuffer =
            {
                Colors.YellowGreen,
                Colors.LightSlateGray,
                Colors.Khaki,
                Colors.LightSalmon,
                Colors.IndianRed,
                Colors.Peru,
                Colors.CornflowerBlue,
                Colors.Olive,
                Colors.MediumSeaGreen,
                Colors.Gold
            };

        public Color GetNextColor()
        {
            lock (_lock)
            {
                var result = InternalBuffer[_iterator];
                _iterator = (_iterator + 1)% InternalBuffer.Length;
                return result;
            }
        }
    }
}
