/*
 * Firmware update steps with explicit numbers. Each step names a localization key for its display
 * text, and the IpxsNativeFirmwareUpdateNextStep attributes link it to the following step per
 * DeviceType, so one enum holds several chains. For Ipss311 and Iprs311 the chain runs 0 → 1 → 2 →
 * 4 → 9 → 11 → 14 → 20 → 21 → 22. Ipss351 and Iprs351 skip BackupProperties and RestoreProperties
 * (0 → 1 → 2 → 9 → 11 → 20 → 21 → 22). Abas goes 0 → 1 → 2 → 21 → 22.
 */
namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public enum FirmwareUpdateStep
    {
        /// <summary>
        /// CancellingUpdate is -1 and lies outside every chain; no next-step attribute names it.
        /// </summary>
        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep0")] CancellingUpdate = -1,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep1")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, CopyFirmwareToIpr)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, CopyFirmwareToIpr)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, CopyFirmwareToIpr)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, CopyFirmwareToIpr)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Abas, CopyFirmwareToIpr)]
        StartingUpdate = 0,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep2")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, CheckingFwuArchive)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, CheckingFwuArchive)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, CheckingFwuArchive)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, CheckingFwuArchive)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Abas, CheckingFwuArchive)]
        CopyFirmwareToIpr = 1,

        /// <summary>
        /// The chains split here by device type: the 311 models go to BackupProperties, the 351
        /// models go straight to writing the ECU, and Abas goes to the IP CPU flash write.
        /// </summary>
        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep3")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, BackupProperties)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, BackupProperties)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, WritingFwuToEcuAndPatchingSerialNumber)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, WritingFwuToEcuAndPatchingSerialNumber)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Abas, WritingIpCpuUpdateToFlash)]
        CheckingFwuArchive = 2,
        /// <summary>
        /// SendingIgnoreBus has neither a localization key nor next-step attributes, and no chain
        /// here leads to it.
        /// </summary>
        SendingIgnoreBus = 3,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep5")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, WritingFwuToEcuAndPatchingSerialNumber)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, WritingFwuToEcuAndPatchingSerialNumber)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, WritingFwuToEcuAndPatchingSerialNumber)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, WritingFwuToEcuAndPatchingSerialNumber)]
        BackupProperties = 4,

        /// <summary>
        /// The numbers jump (4, 9, 11, 14, 20), so adding 1 to a step does not give the next one;
        /// only the attributes carry the order.
        /// </summary>
        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep6")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, CheckingEcuFirmware)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, CheckingEcuFirmware)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, CheckingEcuFirmware)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, CheckingEcuFirmware)]
        WritingFwuToEcuAndPatchingSerialNumber = 9,

        /// <summary>
        /// Shares key FirmwareUpdateStep6 with the previous step, so both show the same text; the
        /// 311 models then restore properties while the 351 models jump to step 20.
        /// </summary>
        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep6")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, RestoreProperties)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, RestoreProperties)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, SendingFwuUpdateEcuFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, SendingFwuUpdateEcuFinished)]
        CheckingEcuFirmware = 11,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep8")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, SendingFwuUpdateEcuFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, SendingFwuUpdateEcuFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, SendingFwuUpdateEcuFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, SendingFwuUpdateEcuFinished)]
        RestoreProperties = 14,

        /// <summary>
        /// Shares FirmwareUpdateStep7 with WritingIpCpuUpdateToFlash; Abas has no attribute here
        /// because its chain skips the ECU steps.
        /// </summary>
        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep7")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, WritingIpCpuUpdateToFlash)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, WritingIpCpuUpdateToFlash)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, WritingIpCpuUpdateToFlash)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, WritingIpCpuUpdateToFlash)]
        SendingFwuUpdateEcuFinished = 20,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep7")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Abas, RestartingIpCpu)]
        WritingIpCpuUpdateToFlash = 21,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep9")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, RestartingIpCpu)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Abas, RestartingIpCpu)]
        RestartingIpCpu = 22,

        /// <summary>
        /// Each next-step attribute on IpCpuUpdateFinished points back to itself, so the chains end
        /// here.
        /// </summary>
        [FirmwareUpdateStepLocalizationKey("Succeed")]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss311, IpCpuUpdateFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs311, IpCpuUpdateFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Ipss351, IpCpuUpdateFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Iprs351, IpCpuUpdateFinished)]
        [IpxsNativeFirmwareUpdateNextStep(DeviceType.Abas, IpCpuUpdateFinished)]
        IpCpuUpdateFinished = 23,

        /// <summary>
        /// Steps 99 to 101 have only a localization key, all FirmwareUpdateStep1, and no next-step
        /// link.
        /// </summary>
        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep1")]
        SettingManufacturerCode = 99,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep1")]
        StartingNotificationServer = 100,

        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep1")] WaitingForDevice = 101,
        [FirmwareUpdateStepLocalizationKey("FirmwareUpdateStep1")] WaitingForDeviceReady = 102,
        TransferEtsParameters = 15,
        DownloadComplete = 24
    }
}
