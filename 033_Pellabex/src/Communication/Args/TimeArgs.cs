/*
 * Event arguments whose constructor reads only the common header through BaseEventArgs.
 */
namespace Pellabex.Communication.Args
{
    public class TimeArgs : BaseEventArgs
    {
        public ushort Time;

        public TimeArgs(byte[] rawData) : base(rawData)
        {
        }
    }
}
