/*
 * Plain data holder that pairs a control ID with an integer rectangle given as X, Y, Width and
 * Height.
 */
namespace TelvaZo.Helpers
{
    public class ControlBounds
    {
        #region properties

        public string ID { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        #endregion
    }
}
