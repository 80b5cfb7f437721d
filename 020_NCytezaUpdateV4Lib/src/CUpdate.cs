using Cyteza.Falcon.Sdk;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace NCytezaUpdateV4Lib
{
    /// <summary>
    ///     Firmwareupdate eines Geräts über den Bus
    /// </summary>
    public static class CUpdate
    {
        private static log4net.ILog clogger = log4net.LogManager.GetLogger(typeof(CUpdate));

        private const int kiDeviceObject = 0;
        private const int kiPidFirmwareBlock = 0xF0;
        private const int kiBlockSize = 12;

        /// <summary>
        ///     Firmwareversion (High Byte Major, Low Byte Minor) als "1.005"; 0 heißt unbekannt
        /// </summary>
        public static string zfnParsePidVersion(uint uVersion)
        {
            if (uVersion == 0)
            {
                return "";
            }
            return string.Format("{0}.{1:D3}", uVersion >> 8, uVersion & 0xFF);
        }

        /// <summary>
        ///     Prüft, dass die Updatedatei zum Gerät passt, und schreibt die Firmware blockweise
        /// </summary>
        public static async Task xfnUpdateFirmwareAsync(CytezaBus cBus, string zAddress, CUpdateFile cUpdateFile, IProgress<CProgress> progress, CancellationToken cCancellationToken)
        {
            CDevice cInfo = await CDevice.xfnReadAsync(cBus, zAddress, cCancellationToken);
            if (cInfo.muMask != cUpdateFile.MASK || cInfo.muManufacturerId != cUpdateFile.PID_MANUFACTURER_ID || cInfo.muHardwareType != cUpdateFile.PID_HARDWARETYPE)
            {
                throw new InvalidOperationException(string.Format("Updatedatei passt nicht zum Gerät {0} (MASK 0x{1:X4}, Hersteller 0x{2:X4})", zAddress, cInfo.muMask, cInfo.muManufacturerId));
            }

            Stopwatch cWatch = Stopwatch.StartNew();
            int iBlocks = (cUpdateFile.maFirmware.Length + kiBlockSize - 1) / kiBlockSize;
            CytezaDevice cDevice = await cBus.OpenConnectionAsync(zAddress, null, cCancellationToken);
            try
            {
                for (int i = 0; i < iBlocks; i++)
                {
                    cCancellationToken.ThrowIfCancellationRequested();
                    int iLength = Math.Min(kiBlockSize, cUpdateFile.maFirmware.Length - i * kiBlockSize);
                    byte[] aBlock = new byte[iLength];
                    Array.Copy(cUpdateFile.maFirmware, i * kiBlockSize, aBlock, 0, iLength);
                    await cDevice.WritePropertyValueAsync(kiDeviceObject, kiPidFirmwareBlock, i + 1, 1, aBlock, true, null, cCancellationToken);

                    double uProgress = (i + 1) * 100.0 / iBlocks;
                    TimeSpan cEstimated = TimeSpan.FromTicks((long)(cWatch.Elapsed.Ticks * 100.0 / uProgress));
                    progress?.Report(new CProgress(uProgress, cEstimated, cEstimated - cWatch.Elapsed, cWatch));
                }
            }
            finally
            {
                cDevice.Dispose();
            }
            clogger.Info(zAddress + ": Firmware übertragen");
        }
    }
}
