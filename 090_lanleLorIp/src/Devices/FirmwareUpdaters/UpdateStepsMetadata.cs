/*
 * Holds static lookup tables for a firmware update: per-step timeouts in milliseconds, and
 * per-step tables that turn a numeric result code into an English message. Timeouts are keyed by
 * the FirmwareUpdateStep enum. Message tables are reached through StepToMessagesDictionaryMapping,
 * keyed by plain int step numbers. The instance methods only read these tables or localized
 * strings, so nothing here changes during an update. The attribute type lets a field name the step
 * that follows it for a given device type.
 */
using System;
using lanleLor.Base.Localization;
using System.Collections.Generic;
using lanleLor.Ip.IPRS30.Types;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    /// <summary>
    /// AllowMultiple lets one field carry several of these attributes, so it can name a different
    /// next step for each device type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class IpxsNativeFirmwareUpdateNextStepAttribute : Attribute
    {
        public DeviceType DeviceType { get; private set; }
        public FirmwareUpdateStep NextEvent { get; private set; }

        public IpxsNativeFirmwareUpdateNextStepAttribute(DeviceType deviceType, FirmwareUpdateStep nextEvent)
        {
            DeviceType = deviceType;
            NextEvent = nextEvent;
        }
    }
    public class UpdateStepsMetadata
    {
        public const int IpCpuUpdateFinishedStep = 12;

        /// <summary>
        /// Values are in milliseconds; for example, WritingIpCpuUpdateToFlash allows 1440000 ms,
        /// which is 24 minutes. Steps missing from this table, such as SettingManufacturerCode or
        /// WaitingForDeviceReady, get 0 from GetTimeout.
        /// </summary>
        internal static readonly Dictionary<FirmwareUpdateStep, int> ActionIdToTimeoutMapping =
            new Dictionary<FirmwareUpdateStep, int>
            {
                {FirmwareUpdateStep.StartingUpdate, 20000},
                {FirmwareUpdateStep.CopyFirmwareToIpr, 900000},
                {FirmwareUpdateStep.CheckingFwuArchive, 960000},
                {FirmwareUpdateStep.SendingIgnoreBus, 20000},
                {FirmwareUpdateStep.BackupProperties, 660000},
                {FirmwareUpdateStep.WritingFwuToEcuAndPatchingSerialNumber, 1200000},
                {FirmwareUpdateStep.CheckingEcuFirmware, 1200000},
                {FirmwareUpdateStep.RestoreProperties, 660000},
                {FirmwareUpdateStep.SendingFwuUpdateEcuFinished, 180000},
                {FirmwareUpdateStep.WritingIpCpuUpdateToFlash, 1440000},
                {FirmwareUpdateStep.RestartingIpCpu, 900000},
                {FirmwareUpdateStep.IpCpuUpdateFinished, 900000},
                {FirmwareUpdateStep.CancellingUpdate, 20000},
                {FirmwareUpdateStep.StartingNotificationServer, 10000},
            };

        /// <summary>
        /// Each of these tables maps a result code for one step to its message. In every table 0
        /// maps to Success, and every other key is negative.
        /// </summary>
        private static readonly Dictionary<int, string> StartingUpdateMessages = new Dictionary<int, string> {{
            0,"Success"}};

        private static readonly Dictionary<int, string> TransferingAndExtractingFilesMessages =
            new Dictionary<int, string>
            {
                {
                    0, "Success"
                },
                {
                    -1, "File error"
                },
                {
                    -2, "Timeout"
                }
            };

        /// <summary>
        /// The codes are not contiguous: -10 and -18 have no entry, so those values fall through to
        /// the fallback text in GetMessage.
        /// </summary>
        private static readonly Dictionary<int, string> CheckingFwuArchiveMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -1, "No fwu-file found"
            },
            {
                -2, "Archive integrity error"
            },
            {
                -3, "Could not extract fwu-file"
            },
            {
                -4, "No ECU fwu archive found"
            },
            {
                -5, "No IP ECU fwu archive found"
            },
            {
                -6, "ECU archive integrity error"
            },
            {
                -7, "Could not extract ECU fwu-file"
            },
            {
                -8, "Could not extract fwu-file"
            },
            {
                -9, "No update.ini found"
            },
            {
                -11, "Update.ini error"
            },
            {
                -12, "No ECU hex file found"
            },
            {
                -13, "No ECU eep file found"
            },
            {
                -14, "Build version file error"
            },
            {
                -15, "Could not determine current running system"
            },
            {
                -16, "Archive decryption error"
            },
            {
                -17, "Fwu not verified"
            },
            {
                -
                19, "Device type and version not found"
            },
            {
                -
                20, "Device type and version not extracted"
            },
            {
                -21, "Device type not match"
            },
            {
                -22, "Device version not match"
            },
            {
                -23, "ECU file not decrypted"
            },
            {
                -24, "Bootimage not verified"
            },
            {
                -25, "Fallback not verified"
            },
            {
                -26, "IP CPU file not verified"
            },
            {
                -27, "Not compatible firmware"
            }
        };

        private static readonly Dictionary<int, string> SendingIgnoreBusMessage = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -1, "ECU write timeout"
            },
        };
        private static readonly Dictionary<int, string> BackingUpEcuPropertiesMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -1, "ECU read error"
            },
            {
                -2, "Old backup file found"

            }
        };
        /// <summary>
        /// Only -3 is listed as a failure, so any other failure code for this step produces the
        /// fallback text.
        /// </summary>
        private static readonly Dictionary<int, string> WritingFwuToEcuAndPatchingSerialNumberMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -3, "CYTEZA not connected (ECU communication error)"
            }
        };

        private static readonly Dictionary<int, string> CheckingEcuFwuMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -2, "Update.ini error"
            },
            {
                -5, "Serial number error"

            },
            {
                -6, "ECU firmware check error"

            }
        };

        private static readonly Dictionary<int, string> RestoringEcuPropertiesMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -1, "Can't communicate with ECU"
            }
        };

        private static readonly Dictionary<int, string> EcuUpdateFinishedMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
        };

        private static readonly Dictionary<int, string> WritingIpCpuUpdateToFlashMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -1, "No space left on device"
            }
        };

        private static readonly Dictionary<int, string> RestartingIpCpuMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
        };
        private static readonly Dictionary<int, string> IpCpuUpdateFinishedMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -1, "IP CPU Update Failed"
            }
        };

        /// <summary>
        /// This table is registered under step key -1 in the mapping below rather than under a
        /// non-negative step number.
        /// </summary>
        private static readonly Dictionary<int, string> CancelUpdateMessages = new Dictionary<int, string>
        {
            {
                0, "Success"
            },
            {
                -1, "Update no more cancelable"
            }
        };

        /// <summary>
        /// Keys are plain int step numbers passed to GetMessage, separate from the
        /// FirmwareUpdateStep enum used for timeouts. Numbers such as 5 to 8, 10, 12, 13 and 15 to
        /// 19 have no table, so every result for them gives the fallback text.
        /// </summary>
        private static readonly
            Dictionary<int, Dictionary<int, string>> StepToMessagesDictionaryMapping =
                new Dictionary<int, Dictionary<int, string>>
                {
                    {0, StartingUpdateMessages},
                    {1, TransferingAndExtractingFilesMessages},
                    {2, CheckingFwuArchiveMessages},
                    {3, SendingIgnoreBusMessage},
                    {4, BackingUpEcuPropertiesMessages},
                    {9, WritingFwuToEcuAndPatchingSerialNumberMessages},
                    {11, CheckingEcuFwuMessages},
                    {14, RestoringEcuPropertiesMessages},
                    {20, EcuUpdateFinishedMessages},
                    {21, WritingIpCpuUpdateToFlashMessages},
                    {22, RestartingIpCpuMessages},
                    {23, IpCpuUpdateFinishedMessages},
                    {-1, CancelUpdateMessages}
                };

        /// <summary>
        /// Only three values have their own localization key, and XmlRpcProxyTimeout reuses the
        /// DeviceCommunicationTimeout key. Every other value, including an integer outside the enum
        /// cast to it, gets the UnknownError string.
        /// </summary>
        public string DecodeStartUpdateResult(StartUpdateResult startUpdateResult)
        {
            switch (startUpdateResult)
            {
                case StartUpdateResult.Success:
                    return LocalizableStrings.Instance.GetString("Success");
                case StartUpdateResult.UpdateAlreadyInProgress:
                    return LocalizableStrings.Instance.GetString("UpdateAlreadyInProgress");
                case StartUpdateResult.XmlRpcProxyTimeout:
                    return LocalizableStrings.Instance.GetString("DeviceCommunicationTimeout");
                default:
                    return LocalizableStrings.Instance.GetString("UnknownError");
            }
        }

        /// <summary>
        /// The enum member name is used as the localization key. If the lookup throws, the bare
        /// name is returned, so the caller still gets text. A value with no named member yields its
        /// digits as the name.
        /// </summary>
        public string DecodeFileUploadResult(FileUploadResult fileUploadResult)
        {
            try
            {
                return LocalizableStrings.Instance.GetString(fileUploadResult.ToString());
            }
            catch
            {
                return fileUploadResult.ToString();
            }
        }

        /// <summary>
        /// A missing step key and a missing result code both throw inside the try, and either one
        /// yields the formatted fallback. For example, GetMessage(2, -16) returns "Archive
        /// decryption error", while GetMessage(2, -10) and GetMessage(5, 0) return the fallback
        /// naming the step and the result.
        /// </summary>
        public string GetMessage(int stepNumber, int result)
        {
            try
            {
                return StepToMessagesDictionaryMapping[stepNumber][result];
            }
            catch
            {
                return string.Format("Unknwon error (Step {0}, Result: {1})", stepNumber, result);
            }
        }

        /// <summary>
        /// TryGetValue leaves timeout at 0 for a step missing from the table, so callers get 0
        /// rather than an exception. CurrentStepMaximumDuration in the updater turns that 0 into
        /// TimeSpan.Zero.
        /// </summary>
        public int GetTimeout(FirmwareUpdateStep actionId)
        {
            int timeout;
            ActionIdToTimeoutMapping.TryGetValue(actionId, out timeout);
            return timeout;
        }
    }
}
