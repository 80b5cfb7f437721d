/*
 * Decodes a 9-byte client session info response and exposes session and access checks. After the
 * common header, byte 4 is the control version, byte 5 the possible access, byte 6 the session
 * info and bytes 7 and 8 a CRC value.
 */
using Pellabex.Utils;

namespace Pellabex.Communication.Responses
{
    public class ReadClientSessionInfoResponse : ResponseBase
    {
        public const int ExpectedRawResponseSize = 9;

        private ushort _clientSessionControlVersion;
        private PossibleAccess _possibleAccess;
        private SessionInfo _sessionInfo;
        private ushort _CRCOverConfigurationData;

        public ReadClientSessionInfoResponse(byte[] rawData)
            : base(rawData)
        {
            _clientSessionControlVersion = rawData[4];
            _possibleAccess = (PossibleAccess) rawData[5];
            _sessionInfo = (SessionInfo) rawData[6];
            _CRCOverConfigurationData = BigEndian.Create(rawData[7], rawData[8]);
        }

        public bool IsWriteSessionRunning
        {
            get => _sessionInfo == SessionInfo.SessionIsRunningWithReadWriteAccess;
        }

        public bool IsReadSessionRunning
        {
            // A read-write session also counts as a read session, so this is true whenever
            // IsWriteSessionRunning is.
            get => _sessionInfo == SessionInfo.SessionIsRunningWithReadAccess  || _sessionInfo == SessionInfo.SessionIsRunningWithReadWriteAccess;
        }

        public bool CanAccessSession
        {
            // Read-write access likewise also counts as read access.
            get => _possibleAccess == PossibleAccess.ReadAccess || _possibleAccess == PossibleAccess.ReadWriteAccess;
        }

        public bool CanAccessWriteSession
        {
            get => _possibleAccess == PossibleAccess.ReadWriteAccess;
        }
    }
}
