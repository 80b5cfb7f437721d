/*
 * Decodes the 9-byte reply to a client session request. After the header, byte 4 is the control
 * version, byte 5 the session state, byte 6 the previous session state and bytes 7 and 8 a CRC
 * value.
 */
using Pellabex.Utils;

namespace Pellabex.Communication.Responses
{
    public class RequestClientSessionResponse : ResponseBase
    {
        public const int ExpectedRawResponseSize = 9;

        private ushort _clientSessionControlVersion;
        private SessionState _clientSessionState;
        private PreviousSessionState _previousSession;
        private ushort _CRCOverConfigurationData;

        public RequestClientSessionResponse(byte[] rawData) 
            : base(rawData)
        {
            _clientSessionControlVersion = rawData[4];
            _clientSessionState = (SessionState)rawData[5];
            _previousSession = (PreviousSessionState)rawData[6];
            _CRCOverConfigurationData = BigEndian.Create(rawData[7], rawData[8]);
        }

        public bool CanRead
        {
            // Read-write states also allow reading, so whenever CanWrite is true, CanRead is true
            // too.
            get => _clientSessionState == SessionState.ReadAccessAndSessionIsRunning || _clientSessionState == SessionState.ReadWriteAccessAndSessionIsRunning;
        }

        public bool CanWrite
        {
            get => _clientSessionState == SessionState.ReadWriteAccessAndSessionIsRunning;
        }
    }
}
