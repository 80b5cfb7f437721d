/*
 * Contract for starting, stopping and observing a camera decoder; BaseDecoder implements it.
 */
using System;

namespace hs_client_camera.Decoder
{
    public interface IDecoder
    {
        Uri Uri { get; }

        bool IsActive { get; }

        event EventHandler<DecoderEventArgs> StartedEvent;
        event EventHandler<DecoderEventArgs> RestartedEvent;
        event EventHandler<DecoderEventArgs> StoppedEvent;
        event EventHandler<DecoderErrorEventArgs> DecoderErrorEvent;
        event EventHandler<DecoderEventArgs> FirstFrameAvailableEvent;
        event EventHandler <FrameReadyEventArgs> FrameReadyEvent;

        void Start(Uri uri = null, int interval = 0);
        void Stop();
        /// <summary>
        /// Calls made through this interface get a default of 1000 ms, not BaseDecoder's
        /// WaitTimeout, because C# takes default arguments from the declared type.
        /// </summary>
        void Wait(int interval = 1000);
    }
}
