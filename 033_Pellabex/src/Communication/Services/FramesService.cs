/*
 * Derives request chunk sizes from the device's maximum APDU length and records whether the
 * resulting frames are short.
 */
using Pellabex.Communication.Services.Interfaces;
using lanleLor.Base.Interfaces;

namespace Pellabex.Communication.Services
{
    public class FramesService : IFramesService
    {
        private readonly ICommunicationController _communicationController;
        public bool IsShortFrames { get; private set; }

        public FramesService(ICommunicationController communicationController)
        {
            _communicationController = communicationController;
        }

        /// <summary>
        /// Upper bound on the length GetMaxFramesLengthForFpc returns.
        /// </summary>
        private readonly byte _longFramesLength = 49;

        public byte GetMaxFramesLengthForFpc()
        {
            var maxApduLen = (int)_communicationController.Communication.DeviceAccess.MaxApduLength;
            // Subtracts 6 from the APDU length and caps the result at 49. Example: APDU 50 gives
            // 44 with short frames; APDU 60 gives 54, so 49 is returned and IsShortFrames is
            // false.
            var len = maxApduLen - 6;
            // Set as a side effect of each call, so it reflects only the most recent call.
            IsShortFrames = len <= _longFramesLength - 1;
            if (IsShortFrames) return (byte)len;
            return _longFramesLength;
        }

        public byte GetMaxApduLength()
        {
            // The cast to byte keeps only the low 8 bits of the APDU length.
            return (byte)_communicationController.Communication.DeviceAccess.MaxApduLength;
        }
    }
}
