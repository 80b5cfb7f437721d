/*
 * Sends the first firmware block as the boot base telegram, reads the device's boot state and
 * chooses what runs next. A confirmed command moves on to BootDataState. A repeat request returns
 * this same instance, so the telegram is rebuilt and sent again on the next call. Not-in-boot-mode
 * or a write error leads to ErrorState, and any other state throws a CalbevioException.
 */
using System;
using System.Linq;
using Extension.Calbevio.Exceptions;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.Localization;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public class BootBaseState : FirmwareUpdaterStateBase
    {
        public BootBaseState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareTelegramGenerator firmwareTelegramGenerator, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger)
            : base(bootLoaderCommunication, firmwareTelegramGenerator, firmwareUpdateProgressLogger)
        {
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            Telegram telegram = GetBaseAddressAndDataFromStartRecord(firmware);

            FirmwareUpdateProgressLogger.CurrentAction = LocalizableStrings.Messages["SendingBootBase"].ToString();
            BootLoaderCommunication.SendTelegram(telegram);
            logger.Log(string.Format("WZ/S: Sent boot base ({0})", string.Join(",", telegram.Data.Select(b => "0x" + b.ToString("X2")))));

            BootState bootState = BootLoaderCommunication.GetBootState();

            if (bootState == BootState.WaitingForNextTelegram)
                return new BootDataState(BootLoaderCommunication, FirmwareTelegramGenerator, FirmwareUpdateProgressLogger);

            if (bootState == BootState.RepeatLastTelegram)
                return this;

            if (bootState == BootState.NotInBootMode || bootState == BootState.ErrorWhileWritingRestartBootMode)
                return new ErrorState(BootLoaderCommunication, FirmwareUpdateProgressLogger);

            else
                throw new CalbevioException(string.Format("WZ/S: Unknown boot loader state ({0})", bootState));
        }

        /// <summary>
        /// Builds the boot base telegram from the first block only: the bytes of its address as
        /// BitConverter produces them, in the machine's byte order, followed by the block's data.
        /// Blocks must hold at least one entry, because First throws on an empty sequence.
        /// </summary>
        private Telegram GetBaseAddressAndDataFromStartRecord(Firmware.Firmware firmware)
        {
            FirmwareBlock firmwareStartAddressBlock = firmware.Blocks.First();
            return new Telegram(FirmwareBlockPart.Lower, TelegramType.BootBase, BitConverter.GetBytes(firmwareStartAddressBlock.Address).Concat(firmwareStartAddressBlock.Data).ToArray());
        }
    }
}
