using System;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public enum ServiceIdentifier : Int16
    {
        /// <summary>
        /// Search request
        /// </summary>
        SEARCH_REQUEST = 0x0201,

        /// <summary>
        /// SearchResponse
        /// </summary>
        SEARCH_RESPONSE = 0x0202,

        /// <summary>
        /// DescriptionRequest
        /// </summary>
        DESCRIPTION_REQUEST = 0x0203,

        /// <summary>
        /// DescriptionResponse
        /// </summary>
        DESCRIPTION_RESPONSE = 0x0204,

        /// <summary>
        /// Connect request
        /// </summary>
        CONNECT_REQUEST = 0x0205,

        /// <summary>
        /// Connect response
        /// </summary>
        CONNECT_RESPONSE = 0x0206,

        /// <summary>
        /// Connection-state request
        /// </summary>
        CONNECTIONSTATE_REQUEST = 0x0207,

        /// <summary>
        /// Connection-state response
        /// </summary>
        CONNECTIONSTATE_RESPONSE = 0x0208,

        /// <summary>
        /// Disconnect request
        /// </summary>
        DISCONNECT_REQUEST = 0x0209,

        /// <summary>
        /// Disconnect response
        /// </summary>
        DISCONNECT_RESPONSE = 0x020A,

        /// <summary>
        /// SearchRequestExtended (Secure)
        /// </summary>
        SEARCH_REQUEST_EXTENDED = 0x020B,

        /// <summary>
        /// SearchResponseExtended (Secure)
        /// </summary>
        SEARCH_RESPONSE_EXTENDED = 0x020C
    }
}
