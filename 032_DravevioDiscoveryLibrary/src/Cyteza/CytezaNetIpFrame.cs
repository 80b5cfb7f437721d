/*
 * Pairs a six-byte header with a body, either parsed from a received datagram or assembled for
 * sending. Parsing reads the header first and checks that its declared total length equals the
 * buffer length. It then picks the body class from the service identifier. Building from parts
 * computes the total length from the body bytes and sets the service from the body's runtime type,
 * changing the header object that was passed in. AsBytes writes the header bytes followed by the
 * body bytes.
 */
using System;
using System.IO;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public class CytezaNetIpFrame : IAsBytes
    {
        public CytezaNetIpFrame(byte[] frame)
        {
            Header = new CytezaNetIpHeader(frame, 0);

            if (Header.TotalLength != frame.Length)
                throw new ArgumentException($"Received frame length ({frame.Length} bytes) is different than declared ({Header.TotalLength} bytes).");
            // A service outside these four cases leaves Body null.
            switch (Header.Service)
            {
                case ServiceIdentifier.SEARCH_REQUEST:
                    Body = new CytezaNetIpSearchRequest(frame, Header.HeaderLength);
                    break;
                case ServiceIdentifier.SEARCH_REQUEST_EXTENDED:
                    Body = new CytezaNetIpSearchRequestExtended(frame, Header.HeaderLength);
                    break;
                case ServiceIdentifier.SEARCH_RESPONSE:
                    Body = new CytezaNetIpSearchResponse(frame, Header.HeaderLength);
                    break;
                case ServiceIdentifier.SEARCH_RESPONSE_EXTENDED:
                    Body = new CytezaNetIpSearchResponseExtended(frame, Header.HeaderLength);
                    break;
            }
        }

        public CytezaNetIpFrame(CytezaNetIpHeader header, CytezaNetIpBody body)
        {
            Header = header;
            Body = body;

            // Example: an eight-byte body gives a total length of 6 + 8 = 14.
            Header.TotalLength = (ushort)(CytezaNetIpHeader.HeaderLengthConst + body.AsBytes.Length);

            // The service comes from the body type and overrides whatever the header was built
            // with. The client builds its header as a plain search request, and this switch turns
            // it into the extended one.
            switch (body)
            {
                case CytezaNetIpSearchRequestExtended _:
                    Header.Service = ServiceIdentifier.SEARCH_REQUEST_EXTENDED;
                    break;
                case CytezaNetIpSearchRequest _:
                    Header.Service = ServiceIdentifier.SEARCH_REQUEST;
                    break;
                case CytezaNetIpSearchResponse _:
                    Header.Service = ServiceIdentifier.SEARCH_RESPONSE;
                    break;
                case CytezaNetIpSearchResponseExtended _:
                    Header.Service = ServiceIdentifier.SEARCH_RESPONSE_EXTENDED;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public byte[] AsBytes
        {
            get
            {
                var stream = new MemoryStream();
                stream.Write(Header.AsBytes, 0, Header.HeaderLength);
                // Body bytes are written only up to the stored TotalLength minus the header
                // length, so the body must still be as long as it was when the frame was built.
                stream.Write(Body.AsBytes, 0, Header.TotalLength - Header.HeaderLength);
                return stream.ToArray();
            }
        }

        public CytezaNetIpBody Body { get; }

        public CytezaNetIpHeader Header { get; }
    }
}
