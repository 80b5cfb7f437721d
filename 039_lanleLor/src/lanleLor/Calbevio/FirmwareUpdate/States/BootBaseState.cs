/*
 * Sends the base telegram built from the firmware's first block and decides the next step from the
 * device's boot state. The telegram joins the block address bytes with the block data and is
 * always marked as the lower block part. WaitingForNextTelegram moves on to data transfer,
 * RepeatLastTelegram resends the base, and NotInBootMode or ErrorWhileWritingRestartBootMode end
 * in ErrorState. Any other code throws CalbevioException, which the updater loop also turns into
 * ErrorState.
 */
using System;
using System.Linq;
using lanleLor.Calbevio.Exceptions;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.Localization;

namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    public class BootBaseState : FirmwareUpdaterStateBase
    {
        public BootBaseState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareTelegramGenerator firmwareTelegramGenerator, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) : 
            base(bootLoaderCommunication, firmwareTelegramGenerator, firmwareUpdateProgressLogger)
        {
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, 
            IFirmwareUpdateLogger logger)
        {
            // Get first telegram (should be containing base address)
            var baseAddressAndData = GetBaseAddressAndDataFromStartRecord(firmware);

            FirmwareUpdateProgressLogger.CurrentAction =
                LocalizableStrings.Messages["SendingBootBase"].ToString();
            BootLoaderCommunication.SendTelegram(baseAddressAndData);
            logger.Log($"WZ/S: Sent boot base ({string.Join(",", baseAddressAndData.Data.Select(b => $"0x{b:X2}"))})");

            // Check state
            var deviceState = BootLoaderCommunication.GetBootState();

            if (deviceState == BootState.WaitingForNextTelegram)
            {
                return new BootDataState(BootLoaderCommunication, FirmwareTelegramGenerator, FirmwareUpdateProgressLogger);
            }
            else if (deviceState == BootState.RepeatLastTelegram)
            {
                // Returning this makes the updater loop call PerformAction again, which rebuilds
                // and resends the same base telegram.
                return this;
            }
            else if (deviceState == BootState.NotInBootMode || deviceState == BootState.ErrorWhileWritingRestartBootMode)
            {
                return new ErrorState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
            }
            else
            {
                // Unknown state - throw exception
                throw new CalbevioException($"WZ/S: Unknown boot loader state ({deviceState})");
            }
        }

        /// <summary>
        /// Throws InvalidOperationException from First when the firmware has no blocks. The updater
        /// loop turns that into ErrorState.
        /// </summary>
        private Telegram GetBaseAddressAndDataFromStartRecord(Firmware.Firmware firmware)
        {
            var bootBase = firmware.Blocks.First();
            
            // To set base, we send only lower part of number and set upper to 0
            return new Telegram(FirmwareBlockPart.Lower, TelegramType.BootBase, BitConverter.GetBytes(bootBase.Address).Concat(bootBase.Data).ToArray());
        }
    }
}
