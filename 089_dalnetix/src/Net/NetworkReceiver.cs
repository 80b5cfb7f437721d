using System;

namespace dalnetix.Net
{

    /// <summary>
    /// Abstract <code>NetworkReceiver</code> object
    /// </summary>
    public abstract class NetworkReceiver<T> where T : EventArgs
    {

        public abstract T Parse(byte[] bytes);

        /// <value>Message received event handler</value>
        public event EventHandler<T> ReceiveEvent;

        /// <summary>
        /// Create a new <c>NetworkReceiver</c> object
        /// </summary>
        public NetworkReceiver()
        {
        }

        /// <summary>
        /// Process a message by invoking an event with that message
        /// </summary>
        /// <param name="bytes"><c>byte[]</c> containing a network message</param>
        public void ProcessMessage(byte[] bytes)
        {
            T args = this.Parse(bytes);

            // Raise event
            EventHandler<T> handler = this.ReceiveEvent;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
