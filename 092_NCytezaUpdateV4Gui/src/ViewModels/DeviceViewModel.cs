/*
 * Holds one bus device's identity, product data and firmware update state for display. The
 * constructor parses the address and picks the product-list and download base locations, with
 * settings taking precedence. vfnAddDevice then attaches the device data, and vfnReadProductInfo
 * downloads the manufacturer's product list, matches the device by one byte of its hardware type,
 * and fills in name, order number, latest firmware version, status and update flags. To find the
 * latest version it calls zfnGetLatestUpdateFile, which downloads and unpacks a firmware zip once
 * per process and returns the first firmware binary in it. The field-backed properties notify the
 * view through SetProperty, while the auto-properties do not.
 */
using log4net;
using NCytezaUpdateV4Gui.Resources;
using Newtonsoft.Json;
using NCytezaUpdateV4Lib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Media;
using System.IO.Compression;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Resources;

namespace NCytezaUpdateV4Gui.ViewModels
{
    public class DeviceViewModel : ViewModelBase
    {

        private string _mzChangelogContent;
        /// <summary>
        /// Has no setter and raises no change notification. The text is read by
        /// zfnGetLatestUpdateFile from changelog.txt, and a null or empty value is shown as a fixed
        /// fallback text.
        /// </summary>
        public string mzChangelogContent
        {
            get
            {
                if(string.IsNullOrEmpty(_mzChangelogContent))
                {
                    return "No changelog available";
                }
                return _mzChangelogContent;
            }
        }

        private static ILog mLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so it is shared by all instances. It lists the zip file names already downloaded
        /// in this process, which lets several devices with the same order number and product name
        /// reuse one extracted folder.
        /// </summary>
        private static List<string> mDownloadedFw = new List<string>();
        private string? _mForeground;

        private System.Resources.ResourceManager cResources = new System.Resources.ResourceManager("Branding", typeof(DeviceViewModel).Assembly);

        public string mForeground
        {
            get => _mForeground;
            set => SetProperty(ref _mForeground, value);
        }

        private string? _mzSecureIcon;

        private string? _mzUpdateStatus;

        private bool _mzIsSelected;
       
        private bool _mbUpdatePossible;

        private bool _mbAutoUpdatePossible;

        /// <summary>
        /// Null until vfnAddDevice is called. mzMask, mzManufacturerId, mzSerialNumber,
        /// mzHardwareType and vfnReadProductInfo read it directly, so a device must be attached
        /// before any of them is used.
        /// </summary>
        public CDevice? mDevice
        {
            get;
            set;
        }
        public string mzAddress
        {
            get;
        }
        public int muNumber
        {
            get;
        }
        public string mzLine
        {
            get;
        }



        public string? mzProductName
        {
            get;
            set;
        }
        public string? mzDisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// These are the default product-list and download base locations for the two manufacturer
        /// ids handled below. The constructor replaces them when the matching setting is non-empty.
        /// File names are appended to the download bases directly, so each base has to end with a
        /// slash.
        /// </summary>
        private string mkzProductsJsonPath = "https://www.vendor-one.example/downloads/1151/products.json";
        private string mkzProductsFennorio = "https://software.vendor-two.example/updatetool-automode/products-fennorio.json";

        private string mkzDownloads = "https://www.vendor-one.example/downloads/";
        private string mkzDownloadsFennorio = "https://software.vendor-two.example/updatetool-automode/";
        public string zSecureIcon
        {
            get => _mzSecureIcon;
            set => SetProperty(ref _mzSecureIcon, value);
        }
        public string? mzUpdateStatus
        {
            get => _mzUpdateStatus;
            set => SetProperty(ref _mzUpdateStatus, value);
        }
        private bool _mbIsEnabled = true;

        public string? mzId
        {
            get;
            private set;
        }

        public string? mzOrderNumber
        {
            get;
            private set;
        }

        public string? mzUpdateFilePath
        {
            get;
            set;
        }
        public string? mzLatestFirmwareVersion
        {
            get;
            private set;
        }
        public CUpdateFile? mUpdateFile
        {
            get;
            private set;
        }



        public bool mbIsSelected
        {
            get => _mzIsSelected;
            set => SetProperty(ref _mzIsSelected, value);
        }
        public bool mbUpdatePossible
        {
            get => _mbUpdatePossible;
            set => SetProperty(ref _mbUpdatePossible, value);
        }
        public bool mbAutoUpdatePossible
        {
            get => _mbAutoUpdatePossible;
            set => SetProperty(ref _mbAutoUpdatePossible, value);
        }

        public bool mbIsEnabled
        {
            get => _mbIsEnabled;
            set => SetProperty(ref _mbIsEnabled, value);
        }

        /// <summary>
        /// Four uppercase hex digits, zero-padded. For example, a mask of 0x091A gives "091A" and
        /// 0x21 gives "0021".
        /// </summary>
        public string mzMask { get {return string.Format("{0:X4}", mDevice.muMask); }}



        public string? mzManufacturerId { get { return string.Format("{0:X4}", mDevice.muManufacturerId); } }
        public string? mzManufacturer { get {  if (mDevice != null) 
                                                return CManufacturer.zfnGetManufacturerName(mDevice.muManufacturerId);
                                            else 
                                                return null; } }

        /// <summary>
        /// A zero value is shown as an empty string, and any other value as 12 uppercase hex
        /// digits. For example, 0x1234 gives "000000001234". The hardware type below follows the
        /// same rule.
        /// </summary>
        public string? mzSerialNumber { get { if (mDevice.muSerialNumber == 0) return ""; else return string.Format("{0:X12}", mDevice.muSerialNumber); } }
        public string? mzHardwareType { get { if (mDevice.muHardwareType == 0) return ""; else return string.Format("{0:X12}", mDevice.muHardwareType); } }

        /// <summary>
        /// vfnReadProductInfo splits this string at dots and parses the first two fields as
        /// integers, so it relies on a major.minor form.
        /// </summary>
        public string? mzFirmwareVersion { get { if (mDevice != null) return CUpdate.zfnParsePidVersion(mDevice.muFirmwareVersion); else return null; } }

        public DeviceViewModel(string zDeviceAddress)
        {
            mzAddress = zDeviceAddress;
            // This takes the third dot-separated field of the address. For example, "1.1.5" gives
            // 5, while an address with fewer than three fields throws.
            muNumber = int.Parse(mzAddress.Split('.')[2]);
            // Path.GetFileNameWithoutExtension treats the last dot field as an extension. For
            // example, "1.1.5" becomes "1.1", so the line text is the localized word followed by
            // "1.1".
            mzLine = NCytezaUpdateV4Gui.Resources.MyResources.Line + " " + Path.GetFileNameWithoutExtension(zDeviceAddress);
            mbUpdatePossible = false;
            mbAutoUpdatePossible = false;
            mForeground = Colors.Black.ToString();
            mzProductName = " ";
            mzDisplayName = " ";
            // An empty setting keeps the default. A non-empty one replaces both the download base
            // and the product-list path, and the list path is the setting plus a fixed file name,
            // so the setting should end with a separator.
            if(Properties.Settings.Default.UpdatePathCalrelio != "")
            {
                mkzDownloads = Properties.Settings.Default.UpdatePathCalrelio;
                mkzProductsJsonPath = Properties.Settings.Default.UpdatePathCalrelio + "products.json";
            }
            if (Properties.Settings.Default.UpdatePathFennorio != "")
            {
                mkzDownloadsFennorio = Properties.Settings.Default.UpdatePathFennorio;
                mkzProductsFennorio = Properties.Settings.Default.UpdatePathFennorio + "products-fennorio.json";
            }
            
        }
        /// <summary>
        /// Emptying the shared list makes the next zfnGetLatestUpdateFile call for every device
        /// download and extract again.
        /// </summary>
        public static void vfnClearDownloadedFw()
        {
            mDownloadedFw.Clear();
        }
        /// <summary>
        /// This resets the display name to null until vfnReadProductInfo fills it in again.
        /// </summary>
        public void vfnAddDevice(CDevice? cDevice)
        {
            mDevice = cDevice;
            mzDisplayName = null;
        }
        public void vfnSetUpdateFile(string zUpdateFilePath)
        {
            mUpdateFile = new CUpdateFile(zUpdateFilePath);
        }

        /// <summary>
        /// Requires mDevice to be set. Only WebException is caught, which covers the product-list
        /// download and the firmware download that zfnGetLatestUpdateFile rethrows. Everything set
        /// before a failure stays as it was. The checks after the main lookup run in order, and
        /// each can overwrite flags, status or name set by an earlier one.
        /// </summary>
        public void vfnReadProductInfo()
        {
            mLogger.Info(mzAddress + " rufe Produktinfo ab");
            try
            {
                // A zero hardware type skips the product lookup. Some such devices are still
                // handled by the mask checks further down.
                if (mDevice.muHardwareType != 0)
                {
                    string iData = "";
                    // Only manufacturer ids 166 and 4 have a product list. For any other id, iData
                    // stays empty, Json.NET deserializes it to null, the index becomes -1, and the
                    // device is logged as having no product info.
                    if (mDevice.muManufacturerId == 166)
                    {
                        iData = new WebClient().DownloadString(mkzProductsJsonPath);

                    }
                    else if(mDevice.muManufacturerId == 4)
                    {
                        iData = new WebClient().DownloadString(mkzProductsFennorio);

                    }

                    List<SProduct>? oProductInfo = JsonConvert.DeserializeObject<List<SProduct>>(iData);

                    // The match key is byte index 2 of the array from CGlobals.afnUlongToBytes,
                    // written as two lowercase hex digits. For example, a byte of 0x25 is compared
                    // against a zId of "25".
                    int index = oProductInfo?.FindIndex(a => a.zId == CGlobals.afnUlongToBytes(mDevice.muHardwareType)[2].ToString("x2")) ?? -1;

                    if (index != -1)
                    {
                        SProduct element = oProductInfo[index];
                        mzProductName = element.zProductName;
                        mzId = element.zId;
                        mzOrderNumber = element.zOrderNumber;
                        // An empty or missing display name falls back to the product name.
                        if(element.zDisplayName != "" && element.zDisplayName != null)
                        {
                            mzDisplayName = element.zDisplayName;
                        }
                        else
                        {
                            mzDisplayName = element.zProductName;
                        }
                        //Sonderabfrage für VPN-Gerät
                        if (mzOrderNumber == "203201SIPSR")
                        {
                            mbAutoUpdatePossible = false;
                            mbUpdatePossible = true;
                            mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.TextManualUpdate;
                        }

                        // Besides returning the file path, this call may download and extract the
                        // firmware, set mzUpdateFilePath and load the changelog. A download or
                        // extraction failure leaves the method here.
                        mzLatestFirmwareVersion = CUpdateFile.zfnGetFirmwareVersionFromUpdateFileName(zfnGetLatestUpdateFile());
                        if (!string.IsNullOrEmpty(mzFirmwareVersion) && !string.IsNullOrEmpty(mzLatestFirmwareVersion))
                        {
                            // Only the first two dot fields are compared, as integers. For
                            // example, installed "1.010" and available "1.016" give minor 10 < 16,
                            // so the device is marked obsolete and pre-selected for updating.
                            string[] mzInstalled = mzFirmwareVersion.Split('.');
                            string[] mzAvailable = mzLatestFirmwareVersion.Split('.');

                            int installedMajor = int.Parse(mzInstalled[0]);
                            int availableMajor = int.Parse(mzAvailable[0]);

                            int installedMinor = int.Parse(mzInstalled[1]);
                            int availableMinor = int.Parse(mzAvailable[1]);

                            // An installed version equal to or newer than the available one counts
                            // as latest.
                            if ((installedMajor > availableMajor) || (installedMajor == availableMajor && installedMinor >= availableMinor))
                            {
                                
                                mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.FirmwareStatusLatest;
                            }
                            else if (string.IsNullOrEmpty(mzLatestFirmwareVersion))
                            {
                                mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.Unknown;
                            }
                            else
                            {
                                mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.FirmwareStatusObsolete;
                                mbIsSelected = true;
                            }
                        }
                        else if (!string.IsNullOrEmpty(mzFirmwareVersion))
                        {
                            mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.Unknown;
                        }
                        // Auto update is allowed for every matched product except this one order
                        // number, which undoes nothing but restates the false set above for it.
                        mbAutoUpdatePossible = mzOrderNumber != "203201SIPSR";


                    }
                    else
                    {
                        
                        // An empty display name, as opposed to null, marks a device whose hardware
                        // type byte matched no product.
                        mzDisplayName = "";
                        mLogger.Warn(mzAddress + " keine Produktinfo gefunden!");
                    }

                }

                // This is set whether or not the lookup ran or matched, so the rules below can
                // only switch it off.
                mbUpdatePossible = true;

                // 1144: Version nicht feststellbar und neue Version vorhanden, als veraltet markieren
                if (mzOrderNumber == "1144" && string.IsNullOrEmpty(mzUpdateStatus) && string.IsNullOrEmpty(mzFirmwareVersion) && !string.IsNullOrEmpty(mzLatestFirmwareVersion))
                {
                    mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.FirmwareStatusObsolete;
                    mbIsSelected = true;
                }

                // 1155 kein Update möglich
                if (mzOrderNumber == "1155")
                {
                    // Order number 1155 is never updatable. Its status depends only on the
                    // available version: "1.005" is shown as latest, and anything else as not
                    // supported.
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.DeviceStatusNotSupported;
                    if (mzLatestFirmwareVersion == "1.005")
                    {
                        mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.FirmwareStatusLatest;
                    }
                }

                // 1149 kein Update möglich
                if (mzOrderNumber == "1149")
                {
                    // The status computed above is kept only when both the available and the
                    // installed version are exactly "1.010". Any other combination is marked not
                    // supported.
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    if (mzLatestFirmwareVersion != "1.010" || mzFirmwareVersion != "1.010")
                    {
                        mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.DeviceStatusNotSupported;
                    }
                }

                // SPL nur prüfen falls verfügbar / and SPABR keine Firmwareupdates möglich
                if (mzId == "03")
                {
                    // This applies the same rule as the 1149 check to zId "03", with version
                    // "1.016".
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    if (mzLatestFirmwareVersion != "1.016" || mzFirmwareVersion != "1.016")
                    {
                        mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.DeviceStatusNotSupported;
                    }
                }

                // IPA-Serie                
                if (CGlobals.afnUlongToBytes(mDevice.muHardwareType)[2] == 0x25)
                {
                    // These three checks use the same hardware-type byte as the product match and
                    // run after it. They override the name, flags and status taken from the
                    // product list, with a suffix telling 0x24 and 0x21 apart from 0x25.
                    mzDisplayName = MyResources.IpZusatzfunktion;
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    mzUpdateStatus = MyResources.DeviceStatusIpAddition;
                }
                if (CGlobals.afnUlongToBytes(mDevice.muHardwareType)[2] == 0x24)
                {
                    mzDisplayName = MyResources.IpZusatzfunktion + "_F";
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    mzUpdateStatus = MyResources.DeviceStatusIpAddition;
                }
                if (CGlobals.afnUlongToBytes(mDevice.muHardwareType)[2] == 0x21)
                {
                    mzDisplayName = MyResources.IpZusatzfunktion + "_H";
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    mzUpdateStatus = MyResources.DeviceStatusIpAddition;
                }

                // IPA-Serie Firmware Sonderbehadlung
                if (mDevice.muMask == 0x091A && mDevice.muHardwareType == 0 && mDevice.muFirmwareVersion == 0)
                {
                    // A device with mask 0x091A and zero hardware type and firmware skipped the
                    // main lookup. It is mapped to the product with zId "01" instead, and marked
                    // not supported unless its firmware string equals the latest version.
                    string iData = "";
                    if (mDevice.muManufacturerId == 166)
                    {
                        iData = new WebClient().DownloadString(mkzProductsJsonPath);

                    }
                    else if (mDevice.muManufacturerId == 4)
                    {
                        iData = new WebClient().DownloadString(mkzProductsFennorio);

                    }
                    List<SProduct>? oProductInfo = JsonConvert.DeserializeObject<List<SProduct>>(iData);
                    int index = oProductInfo.FindIndex(a => a.zId == ("01"));

                    SProduct element = oProductInfo[index];
                    mzProductName = element.zProductName;

                    
                    
                    if (element.zDisplayName != "" && element.zDisplayName != null)
                    {
                        mzDisplayName = element.zDisplayName;
                    }
                    else
                    {
                        mzDisplayName = element.zProductName;
                    }
                    mzId = element.zId;
                    mzOrderNumber = element.zOrderNumber;

                    mzLatestFirmwareVersion = CUpdateFile.zfnGetFirmwareVersionFromUpdateFileName(zfnGetLatestUpdateFile());
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    if (mzLatestFirmwareVersion != mzFirmwareVersion)
                    {
                        mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.DeviceStatusNotSupported;
                    }
                }

                // This is the same handling as the 0x091A block for mask 0x21, mapped to the
                // product with zId "02".
                if (mDevice.muMask == 0x21 && mDevice.muHardwareType == 0 && mDevice.muFirmwareVersion == 0)
                {
                    string iData = "";
                    if (mDevice.muManufacturerId == 166)
                    {
                        iData = new WebClient().DownloadString(mkzProductsJsonPath);

                    }
                    else if (mDevice.muManufacturerId == 4)
                    {
                        iData = new WebClient().DownloadString(mkzProductsFennorio);

                    }

                    List<SProduct>? oProductInfo = JsonConvert.DeserializeObject<List<SProduct>>(iData);
                    int index = oProductInfo.FindIndex(a => a.zId == ("02"));

                    SProduct element = oProductInfo[index];
                    mzProductName = element.zProductName;
                    if (element.zDisplayName != "" && element.zDisplayName != null)
                    {
                        mzDisplayName = element.zDisplayName;
                    }
                    else
                    {
                        mzDisplayName = element.zProductName;
                    }
                    mzId = element.zId;
                    mzOrderNumber = element.zOrderNumber;

                    mzLatestFirmwareVersion = CUpdateFile.zfnGetFirmwareVersionFromUpdateFileName(zfnGetLatestUpdateFile());
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    if (mzLatestFirmwareVersion != mzFirmwareVersion)
                    {
                        mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.DeviceStatusNotSupported;
                    }
                }
                // Because this runs last, it overrides everything earlier for this order number.
                if (mzOrderNumber == "2103REGES")
                {
                    mbUpdatePossible = false;
                    mbAutoUpdatePossible = false;
                    mzUpdateStatus = NCytezaUpdateV4Gui.Resources.MyResources.DeviceStatusNotSupported;
                }


            }
            catch (WebException x)
            {
                // A failed product-list or firmware download ends up here, leaving the properties
                // set so far unchanged.
                mLogger.Error("Produktinfos konnten nicht geladen werden!");
                mLogger.Debug(x.Message);

            }

        }



        /// <summary>
        /// Expects mDevice, mzOrderNumber and mzProductName to be set. For example, order "1144"
        /// with product "P" gives the zip "1144-FW-P.zip", which is extracted to "1144-P-Dir" under
        /// the recent-updates folder beside the executable.
        /// </summary>
        private string zfnGetLatestUpdateFile()
        {
            string iExecutableFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string zProductsJsonPath = "";
            string updateFileName = mzOrderNumber + "-FW-" + mzProductName + ".zip";
            string zDestinationFolder = Path.Combine(iExecutableFolder, MyResources.RecentUpdatesFolder, mzOrderNumber + "-" + mzProductName + "-Dir");

            // Files for manufacturer 166 sit in a subfolder named after the order number, and
            // those for manufacturer 4 sit directly in the base folder. Any other id leaves the
            // base empty, so the download path is just the file name.
            if (mDevice.muManufacturerId == 166)
            {
                zProductsJsonPath = mkzDownloads + mzOrderNumber + "/";
            }
            else if (mDevice.muManufacturerId == 4)
            {
                zProductsJsonPath = mkzDownloadsFennorio;
            }


            // Download and extraction run only once per file name per process. Later calls go
            // straight to the existing extracted folder.
            if (!mDownloadedFw.Contains(updateFileName))
            {
                using WebClient iWebClient = new WebClient();
                string zTargetPath = zProductsJsonPath + updateFileName;
                mLogger.Debug("Downloading File '" + updateFileName + "' from '" + zTargetPath + "'.");

                if (!Directory.Exists(Path.Combine(iExecutableFolder, MyResources.RecentUpdatesFolder)))
                {
                    Directory.CreateDirectory(Path.Combine(iExecutableFolder, MyResources.RecentUpdatesFolder));
                }

                try
                {
                    iWebClient.DownloadFile(zTargetPath, Path.Combine(iExecutableFolder, MyResources.RecentUpdatesFolder, updateFileName));

                }
                catch (WebException x)
                {
                    
                    mLogger.Info(mzOrderNumber + " Updatefile konnte nicht heruntergeladen werden: " + x.Message);
                    throw;
                }

                // The name is recorded only after a successful download, so a failed download is
                // retried on the next call. Because it is recorded before extraction, an
                // extraction failure is not retried.
                mDownloadedFw.Add(updateFileName);
                mLogger.Debug("Successfully Downloaded File \"" + updateFileName + "\" from \"" + zTargetPath + "\"");

                mLogger.Debug("\nDownloaded file saved in the following file system folder:\n\t " + iExecutableFolder + "\\" + @"RecentUpdates" + "\\");

                string zZipPath = iExecutableFolder + "\\" + MyResources.RecentUpdatesFolder + "\\" + mzOrderNumber + "-FW-" + mzProductName + ".zip";


                try
                {
                    // Delete the target directory if it exists
                    if (Directory.Exists(zDestinationFolder))
                    {
                        // The old extraction is removed first so that ExtractToDirectory does not
                        // run into files that already exist.
                        Directory.Delete(zDestinationFolder, true); // 'true' for recursive deletion
                    }

                    ZipFile.ExtractToDirectory(zZipPath, zDestinationFolder);
                }
                catch (IOException x)
                {
                    mLogger.Error("Unable to download updatefile " + x.Message);
                    throw;
                }

            }


            // The search is recursive and the first match wins. If there is no changelog, the
            // previously read text is kept.
            var txtFiles = Directory.GetFiles(zDestinationFolder, "changelog.txt", SearchOption.AllDirectories);
            if (txtFiles.Length > 0 && txtFiles[0] != null && File.Exists(txtFiles[0]))
            {
                _mzChangelogContent = File.ReadAllText(txtFiles[0]);
            }

            // Matching uses the default string equality of List.IndexOf, so it is case-sensitive.
            // A file ending in ".BIN" would not be picked.
            List<string> lzExtensions = new List<string> { ".bin", ".b02", ".b03" };
            var fwFiles = Directory.GetFiles(zDestinationFolder, "*.*", SearchOption.AllDirectories).Where(f => lzExtensions.IndexOf(Path.GetExtension(f)) >= 0).ToArray();

            // The first firmware file found is used. When there is none, an empty string is
            // returned and mzUpdateFilePath keeps its earlier value.
            if (fwFiles.Length > 0 && fwFiles[0] != null && File.Exists(fwFiles[0]))
            {
                mzUpdateFilePath = fwFiles[0].ToString();
                mLogger.Debug("Pfad des Updatefiles: " + mzUpdateFilePath);
                return fwFiles[0];
            }
            else
            {
                mLogger.Error("Es konnte kein Updatefile gefunden werden: " + zDestinationFolder);

                return "";
            }
        }
    }


}
