/*
 * Reads and checks a firmware update file. The constructor first requires the path to exist and to
 * match a name pattern. It then sets mbIsTm4cUpdate from the extension, and only after that parses
 * the binary, because the header layout depends on that flag. Parsing fills MASK,
 * PID_MANUFACTURER_ID, PID_HARDWARETYPE, the signature or restart byte, and maFirmware. It then
 * rejects unknown mask and manufacturer values. Every check fails by throwing, so callers get
 * either an exception or a fully parsed object.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace NCytezaUpdateV4Lib
{
    public class CUpdateFile
    {
        private log4net.ILog clogger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Variables And Properties

        public ushort MASK { get; private set; }

        public ushort PID_MANUFACTURER_ID { get; private set; }

        public UInt64 PID_HARDWARETYPE { get; private set; }

        /// <summary>
        /// Holds every byte after the header, up to the end of the file.
        /// </summary>
        public byte[] maFirmware { get; private set; } = null;

        public byte[] UpdateSignature { get; private set; }= null;

        public string mzUpdateFile { get; private set; } = null;

        public bool mbIsTm4cUpdate { get; private set; } = false;

        /// <summary>
        /// Set only from the Update Mode byte of .b03 files. For .bin and .b02 it keeps its default
        /// 0, and both Requires methods compare it with ERestartFlag values.
        /// </summary>
        private byte UPDATE_DEVICE_RESTART;

        private const int mkiMaxUpdateFileSize = 512 * 1024; //512kByte

        private const int mkiMinUpdateFileSize = 266; // 218 (Hardware Info length) + 48 (Image Info and Update Mode)

        #endregion Variables And Properties

        #region Methods

        /// <summary>
        ///     Überprüfe, dass eine exisitierende Datei ausgewählt wurde, dann wird die Datei gelesen und verifiziert
        /// </summary>
        /// <param name="zUpdateFile">gültiger dateinamen der Updatedatei</param>
        public CUpdateFile(string zUpdateFile)
        {
            mzUpdateFile = zUpdateFile;

            if (File.Exists(mzUpdateFile) == false)
            {
                throw new FileNotFoundException("Die angegebene Datei existiert nicht!");
            }

            if (bfnFileNameIsValid() == true)
            {
                vfnSetUpdateType();
                vfnReadUpdateFile();
            }
        }

        /// <summary>
        ///     Überprüfe, dass gültiger Dateiname vorliegt
        /// </summary>
        /// <returns></returns>
        private bool bfnFileNameIsValid()
        {
            // The pattern is not anchored at the start, so a full path passes when it ends like
            // "Tool_1.234.bin": a '-' or '_', one digit, a dot, three digits and one of the three
            // extensions.
            string zRegexPattern = @"[a-zA-Z_-]*[-_][0-9]\.[0-9]{3}\.(bin|b02|b03)$";

            if (Regex.IsMatch(mzUpdateFile, zRegexPattern) == false)
            {
                throw new FormatException("Die gewählte Datei ist keine gültige Updatedatei");
            }
            return true;
        }

        /// <summary>
        ///     Überprüfe, dass die MASK gültig ist
        /// </summary>
        /// <returns></returns>
        private bool bfnMaskIsValid()
        {
            if (MASK == CMask.ApplicationStackXmega0705 ||
                MASK == CMask.IpInterfaceStack0021 ||
                MASK == CMask.IpRouterStack091A ||
                MASK == CMask.TpKopplerStack0912 ||
                MASK == CMask.ApplicationStackSystemBSecureTm4c07B0)
            {
                return true;
            }

            throw new NotImplementedException(string.Format("Unbekannte MASK 0x{0:X} der Updatedatei", MASK));
        }

        /// <summary>
        ///     Überprüfe, dass die ManufacturerId gültig ist
        /// </summary>
        /// <returns></returns>
        private bool bfnManufacturerIdIsValid()
        {
            if (PID_MANUFACTURER_ID == CManufacturerId.CALRELIO ||
                PID_MANUFACTURER_ID == CManufacturerId.JUNG ||
                PID_MANUFACTURER_ID == CManufacturerId.LIME)
            {
                return true;
            }

            throw new NotImplementedException(string.Format("Unbekannte Manufacturer ID 0x{0:X} der Updatedatei", PID_MANUFACTURER_ID));
        }

        /// <summary>
        ///     Setzen des UpdateTypen anhand der Dateiendung
        /// </summary>
        private void vfnSetUpdateType()
        {
            // Splitting on every dot and taking the last part gives the extension, e.g.
            // "C:\fw\Tool_1.234.b03" gives "b03".
            string[] azFileNameParts = mzUpdateFile.Split('.');
            string zExtension = azFileNameParts.Last();

            if (zExtension == "bin" || zExtension == "b02")
            {
                mbIsTm4cUpdate = false;
            }
            else if (zExtension == "b03")
            {
                mbIsTm4cUpdate = true;
            }
            else
            {
                throw new NotImplementedException("Updatedatei mit Dateiendung '" + zExtension + "' kann nicht gelesen werden.");
            }

        }

        /// <summary>
        ///     Einlesen der Informationen aus der Updatedatei
        /// </summary>
        private void vfnReadUpdateFile()
        {
            using (FileStream cUpdateFile = File.Open(mzUpdateFile, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader cUpdateFileReader = new BinaryReader(cUpdateFile))
                {
                    // Both size limits are checked before any header byte is read, so a too-short
                    // file never hits end of stream inside the header.
                    if (cUpdateFileReader.BaseStream.Length > mkiMaxUpdateFileSize)
                    {
                        throw new NotImplementedException("Updatedatei zu groß.");
                    }

                    if (cUpdateFileReader.BaseStream.Length < mkiMinUpdateFileSize)
                    {
                        throw new NotImplementedException("Updatedatei zu klein.");
                    }

                    // In the .b03 layout, a two-byte signature length comes first and is skipped.
                    if (mbIsTm4cUpdate == true)
                    {
                        _ = cUpdateFileReader.ReadBytes(2); //Signature length
                    }

                    // BinaryReader reads each 16-bit value little-endian before it goes through
                    // CGlobals.ufnReverseBytes.
                    MASK = CGlobals.ufnReverseBytes(cUpdateFileReader.ReadUInt16());
                    PID_MANUFACTURER_ID = CGlobals.ufnReverseBytes(cUpdateFileReader.ReadUInt16());

                    // The six ID bytes are reversed and placed in the low six bytes of an
                    // eight-byte buffer. On a little-endian machine, file bytes 01 02 03 04 05 06
                    // give 0x010203040506.
                    byte[] zIdByteArray = cUpdateFileReader.ReadBytes(6);
                    Array.Reverse(zIdByteArray);
                    byte[] aId = new byte[8];
                    Array.Copy(zIdByteArray, aId, 6);
                    PID_HARDWARETYPE = BitConverter.ToUInt64(aId, 0);

                    if (mbIsTm4cUpdate == true)
                    {
                        // The .b03 header is 2+2+2+6 bytes, then 30 skipped bytes, the restart
                        // byte and 213 skipped bytes, so the firmware starts at offset 256.
                        _ = cUpdateFileReader.ReadBytes(30); // Hardware Info: Ignored
                        UPDATE_DEVICE_RESTART = cUpdateFileReader.ReadByte(); // Update Mode
                        _ = cUpdateFileReader.ReadBytes(213); // Image Info: Ignored
                    }
                    else  //Legacy Updatedatei
                    {
                        // The legacy header is mask, manufacturer ID and hardware type followed by
                        // this 8-byte signature, so the firmware starts at offset 18.
                        UpdateSignature = cUpdateFileReader.ReadBytes(8);
                    }
                    // The int casts cannot overflow, because the length was already capped at 512
                    // KiB.
                    maFirmware = cUpdateFileReader.ReadBytes(((int)cUpdateFileReader.BaseStream.Length - (int)cUpdateFileReader.BaseStream.Position));
                }

                // This runs after the reader is disposed, since the values already sit in the
                // properties. Each check throws NotImplementedException itself when a value is
                // unknown.
                if (bfnMaskIsValid() == false || bfnManufacturerIdIsValid() == false)
                {
                    throw new Exception("MASK or MANUFACTURER_ID invalid");
                }

                clogger.Info("Lesen der Updatedatei erfolgreich");
            }
        }

        /// <summary>
        ///     Prüft, ob das Update ein Zurücksetzen auf Werkseinstellungen erfordert
        /// </summary>
        /// <returns></returns>
        public bool bfnUpdateRequiresFactoryReset()
        {
            return UPDATE_DEVICE_RESTART == (byte)ERestartFlag.RESTART_RESTORE_FACTORY_SETTINGS;
        }

        /// <summary>
        ///     Prüft, ob das Update einen Neustart des Geräts erfordert
        /// </summary>
        /// <returns></returns>
        public bool bfnUpdateRequiresRestart()
        {
            return UPDATE_DEVICE_RESTART == (byte)ERestartFlag.RESTART_SYSTEM_RESET;
        }

        /// <summary>
        /// Parsen der Datei nach der Version
        /// </summary>
        /// <param name="zUpdateFileName"></param>
        /// <returns></returns>
        public static string zfnGetFirmwareVersionFromUpdateFileName(string zUpdateFileName)
        {
            // Takes the five characters before the extension, e.g. "Tool_1.234.bin" gives "1.234".
            // Names shorter than nine characters make Substring throw ArgumentOutOfRangeException.
            return zUpdateFileName.Substring(zUpdateFileName.Length - 9, 5);
        }
        #endregion Methods
    }
}
