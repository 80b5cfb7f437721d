/*
 * Carries the bootloader protocol over the device connection. Each call builds a property read or
 * write on object index BootLoadedObjectIdx, schedules it on the communication controller and
 * blocks until it has run. Telegrams go to a property chosen by their type, and boot start
 * restarts the device before its write. Boot-state reads are retried while the device answers that
 * it is waiting for the sensor. Read results arrive through operation callbacks, which fill a
 * local variable before the wait returns.
 */
using System;
using System.Linq;
using System.Threading;
using Extension.Calbevio.Exceptions;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.FirmwareUpdate.States;
using Extension.Calbevio.Model;
using lanleLor.Base.Communication;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Base.ProcessingUnits;
using lanleLor.Communication;
using lanleLor.Communication.PropertiesGenerator;
using Cyteza.Falcon;

namespace Extension.Calbevio.FirmwareUpdate
{
    public class FalconBootLoaderCommunication : IBootLoaderCommunication
    {
        /// <summary>
        /// Pause in milliseconds between boot-state reads, so three waiting replies span about
        /// three seconds.
        /// </summary>
        private const int BootStateReadInterval = 1000;

        /// <summary>
        /// Each telegram type and boot command is written to its own property id on the same
        /// object.
        /// </summary>
        public const byte BootBaseTelegramPropertyId = 201;
        public const byte NormalTelegramPropertyId = 202;
        public const byte BootEndTelegramPropertyId = 203;
        public const byte BootStartTelegramPropertyId = 206;
        public const byte ShortTelegramPropertyId = 208;
        public const byte BootStateTelegramPropertyId = 207;
        public const byte BootLoaderVersionPropertyId = 204;
        private const byte BootLoadedObjectIdx = 6;

        private readonly ICommunicationController _communicationController;
        private readonly Logger _logger = Logger.GetLogger();
        private readonly IBuilder _builder = new OperationBasedBuilder();

        public FalconBootLoaderCommunication(ICommunicationController communicationController)
        {
            _communicationController = communicationController;
        }

        /// <summary>
        /// Maps the telegram type to its target property; the default branch is reached only by
        /// values outside the four named types, such as a cast integer.
        /// </summary>
        private byte GetPropertyId(Telegram telegram)
        {
            switch (telegram.TelegramType)
            {
                case TelegramType.Normal:
                    return NormalTelegramPropertyId;
                case TelegramType.Short:
                    return ShortTelegramPropertyId;
                case TelegramType.BootBase:
                    return BootBaseTelegramPropertyId;
                case TelegramType.End:
                    return BootEndTelegramPropertyId;
                default:
                    throw new ArgumentException($"Unknown telegram type: {telegram.TelegramType}");
            }
        }

        public BootState GetBootState()
        {
            // Three tries; the pause also follows the third waiting reply before the exception is
            // thrown, and a failed read from InternalGetBootState escapes at once without retry.
            for (int i = 0; i < 3; i++)
            {
                var bootState = InternalGetBootState();
                if (bootState != BootState.WaitingForSensorResposne)
                {
                    return bootState;
                }
                Thread.Sleep(BootStateReadInterval);
            }
            throw new WaitingForSensorResponseException("WES/A is not responding");
        }

        public BootloaderInformation ReadVersionInformation()
        {
            BootloaderInformation result = null;

            // The callback assigns result; if it has not run when the wait returns, null is
            // returned.
            IOperation communicationOperation = _builder.ReadProperty(
                    BootLoaderVersionPropertyId, BootLoadedObjectIdx, 7, PropertyDataType.UnsignedChar, 1)
                .BuildOperation("Read.Boot.Version", null, data =>
                {
                    result = new BootloaderInformation(data);
                });

            _communicationController.ScheduleAndWaitUntilAllExecuted(communicationOperation, Priority.Normal);

            return result;
        }

        public void SendBootStart()
        {
            // The restart is issued before the boot-start write, and that write is a single zero
            // byte.
            _communicationController.Communication.DeviceAccess.Restart();

            IOperation communicationOperation = _builder.WriteProperty(BootStartTelegramPropertyId, BootLoadedObjectIdx,
                    new byte[1], PropertyDataType.UnsignedChar, 1)
                .BuildOperation("Write.BootStart");

            _communicationController.ScheduleAndWaitUntilAllExecuted(communicationOperation, Priority.Normal);
        }

        public void SendTelegram(Telegram telegram)
        {
            int propertyId = GetPropertyId(telegram);
            int dataLength = telegram.Data.Length;

            // Lower halves are written as one element, every other part as nine.
            int numberOfElements = telegram.FirmwareBlockPart == FirmwareBlockPart.Lower ? 1 : 9;

            // The operation name carries the data in hex, e.g. a Normal telegram with bytes 0x0A,
            // 0xFF is named Write.Telegram.Normal.0A|FF.
            IOperation communicationOperation = _builder.WriteProperty((byte)propertyId, BootLoadedObjectIdx,
                    telegram.Data, PropertyDataType.UnsignedChar, numberOfElements)
                .BuildOperation($"Write.Telegram.{telegram.TelegramType}.{string.Join("|", telegram.Data.Select(b => b.ToString("X2")))}");

            _communicationController.ScheduleAndWaitUntilAllExecuted(communicationOperation, Priority.Normal);
        }

        private BootState InternalGetBootState()
        {
            byte[] internalBootState = null;

            IOperation communicationOperation = _builder.ReadProperty(
                    BootStateTelegramPropertyId, BootLoadedObjectIdx, 1, PropertyDataType.UnsignedChar, 1)
                .BuildOperation("Read.InternalBootState", null, data =>
                {
                    internalBootState = data;
                });

            _communicationController.ScheduleAndWaitUntilAllExecuted(communicationOperation, Priority.Normal);

            // Anything but exactly one byte, including a callback that never ran, throws; a single
            // byte is cast without a range check, so a value above 4 comes back as an unnamed
            // BootState that GetBootState treats as not waiting.
            if (internalBootState != null && internalBootState.Length == 1)
            {
                return (BootState)internalBootState[0];
            }
            throw new InvalidOperationException("Cannot read internal boot state");
        }
    }
}
