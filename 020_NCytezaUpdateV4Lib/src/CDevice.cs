using Cyteza.Falcon;
using Cyteza.Falcon.Sdk;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NCytezaUpdateV4Lib
{
    /// <summary>
    ///     Identität eines Geräts am Bus, gelesen aus dem Geräteobjekt
    /// </summary>
    public class CDevice
    {
        private const int kiDeviceObject = 0;
        private const int kiPidSerialNumber = 11;
        private const int kiPidManufacturerId = 12;
        private const int kiPidVersion = 25;
        private const int kiPidHardwareType = 78;

        public string mzAddress { get; set; }
        public ushort muMask { get; set; }
        public ushort muManufacturerId { get; set; }
        public ulong muSerialNumber { get; set; }
        public ulong muHardwareType { get; set; }
        public uint muFirmwareVersion { get; set; }

        /// <summary>
        ///     Liest Mask, Hersteller, Seriennummer, Hardwaretyp und Firmwareversion; fehlt eine Eigenschaft, bleibt sie 0
        /// </summary>
        public static async Task<CDevice> xfnReadAsync(CytezaBus cBus, string zAddress, CancellationToken cCancellationToken)
        {
            CytezaDevice cDevice = await cBus.OpenConnectionAsync(zAddress, null, cCancellationToken);
            try
            {
                return new CDevice
                {
                    mzAddress = zAddress,
                    muMask = cDevice.DeviceDescriptor0,
                    muSerialNumber = ufnToNumber(await afnTryReadAsync(cDevice, kiPidSerialNumber, cCancellationToken)),
                    muManufacturerId = (ushort)ufnToNumber(await afnTryReadAsync(cDevice, kiPidManufacturerId, cCancellationToken)),
                    muHardwareType = ufnToNumber(await afnTryReadAsync(cDevice, kiPidHardwareType, cCancellationToken)),
                    muFirmwareVersion = (uint)ufnToNumber(await afnTryReadAsync(cDevice, kiPidVersion, cCancellationToken))
                };
            }
            finally
            {
                cDevice.Dispose();
            }
        }

        private static async Task<byte[]> afnTryReadAsync(CytezaDevice cDevice, int iPropertyId, CancellationToken cCancellationToken)
        {
            try
            {
                return await cDevice.ReadPropertyValueAsync(kiDeviceObject, iPropertyId, 1, 1, 0, null, cCancellationToken);
            }
            catch (CommunicationException)
            {
                return new byte[0];
            }
        }

        private static ulong ufnToNumber(byte[] aValue)
        {
            ulong uResult = 0;
            foreach (byte b in aValue)
            {
                uResult = (uResult << 8) | b;
            }
            return uResult;
        }
    }
}
