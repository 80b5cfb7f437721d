namespace BOSCommon.Drivers.Common
{
    /// <summary>
    /// A command a driver writes to its device and then waits for the device to acknowledge: the driver's reader
    /// calls OnAck when the answer came; after AckTimeout milliseconds without one the driver calls OnAckTimeout.
    /// </summary>
    public class QueueItemAck
    {
        private readonly ManualResetEventSlim mAcknowledged = new ManualResetEventSlim();

        public string Name { get; set; }
        public byte[] Data { get; set; }

        /// <summary>How long the driver waits for the acknowledgement, in milliseconds.</summary>
        public virtual double AckTimeout => 1000;

        public bool Acknowledged => mAcknowledged.IsSet;

        /// <summary>True when the item was given up because no acknowledgement came.</summary>
        public bool TimedOut { get; private set; }

        public void OnAck() => mAcknowledged.Set();

        /// <summary>No acknowledgement came in time: the item is given up.</summary>
        public virtual void OnAckTimeout()
        {
            TimedOut = true;
            mAcknowledged.Set();
        }

        /// <summary>Waits for OnAck, or calls OnAckTimeout after AckTimeout.</summary>
        public void WaitForAck()
        {
            if (!mAcknowledged.Wait(TimeSpan.FromMilliseconds(AckTimeout))) OnAckTimeout();
        }
    }

    /// <summary>Tells from the bytes received so far whether a complete answer of the device is in the buffer.</summary>
    public abstract class ParserBase
    {
        public abstract bool IsCommandComplete(byte[] buffer, int length);

        /// <summary>True when the first length bytes of the buffer end with the given bytes.</summary>
        protected static bool EndsWith(byte[] buffer, byte[] end, int length)
        {
            if (length < end.Length || length > buffer.Length) return false;
            for (var i = 0; i < end.Length; i++)
                if (buffer[length - end.Length + i] != end[i]) return false;
            return true;
        }
    }
}
