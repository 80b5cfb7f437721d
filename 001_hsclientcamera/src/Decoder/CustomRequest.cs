/*
 * Bundles an integer ID, an HttpWebRequest and an integer interval into one object; the setters
 * are private, so the values are fixed at construction.
 */
using System.Net;

namespace hs_client_camera.Decoder
{
    internal sealed class CustomRequest
    {
        public int ID { get; private set; }
        public HttpWebRequest Request { get; private set; }
        public int Interval { get; private set; }

        #region Constructor
        public CustomRequest(int id, HttpWebRequest request, int interval)
        {
            ID = id;
            Request = request;
            Interval = interval;
        }
        #endregion
    }
}
