/*
 * Talks to the device's bootloader by reading and writing interface-object properties through the
 * communication controller. Each call builds a single property operation, schedules it and waits
 * for it to run, so every method blocks the caller until the bus exchange is done. Telegram types
 * map to separate write property ids. GetBootState wraps a raw one-byte read with a retry loop for
 * the sensor-wait code. Results of reads come back through callbacks that fill local variables,
 * which the method returns once the wait ends.
 */
using System;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Calbevio.Exceptions;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate.States;
using lanleLor.Calbevio.Model;
using Cyteza.Bus.Common;
using Priority = lanleLor.Base.Priority;

namespace lanleLor.Calbevio.FirmwareUpdate
{
    public class FalconBootLoaderCommunication : IBootLoaderCommunication
    {
        /// <summary>
        /// Pause in milliseconds between boot-state reads while the device reports
        /// WaitingForSensorResposne.
        /// </summary>
        private const int BootStateReadInterval = 1000;

        /// <summary>
        /// Property ids on object index BootLoadedObjectIdx. Each telegram type, the boot start,
        /// the state read and the version read use their own id.
        /// </summary>
        public const byte BootBaseTelegramPropertyId = 201;
        public const byte NormalTelegramPropertyId = 202;
        public const byte BootEndTelegramPropertyId = 203;
        public const byte BootStartTelegramPropertyId = 206;
        public const byte ShortTelegramPropertyId = 208;
        public const byte BootStateTelegramPropertyId = 207;
        public const byte BootLoaderVersionPropertyId = 204;

        /// <summary>
        /// Object index used by every property read and write in this class.
        /// </summary>
        private const byte BootLoadedObjectIdx = 6;

        private readonly ICommunicationController _communicationController;
        private readonly Logger _logger = Logger.GetLogger();
        /// <summary>
        /// Builder shared by all methods, and each call creates a new operation from it.
        /// </summary>
        private readonly Communication.PropertiesGenerator.IBuilder _builder = new Communication.PropertiesGenerator.OperationBasedBuilder();

        public FalconBootLoaderCommunication(ICommunicationController communicationController)
        {
            _communicationController = communicationController;
        }

        /// <summary>
        /// Picks the write property id from the telegram type, for example Short gives 208. Any
        /// other enum value throws ArgumentException, which the updater loop turns into ErrorState.
        /// </summary>
        private byte GetPropertyId(Telegram telegram)
        {
            switch (telegram.TelegramType)
            {
                case TelegramType.Normal:
                    {
                        return NormalTelegramPropertyId;
                    }
                case TelegramType.Short:
                    {
                        return ShortTelegramPropertyId;
                    }
                case TelegramType.BootBase:
                    {
                        return BootBaseTelegramPropertyId;
                    }
                case TelegramType.End:
                    {
                        return BootEndTelegramPropertyId;
                    }
                default:
                    {
                        throw new ArgumentException($"Unknown telegram type: { telegram.TelegramType }");
                    }
            }
        }

        /// <summary>
        /// Reads the state up to three times. Only WaitingForSensorResposne causes a retry, after a
        /// 1000 ms pause, so three sensor-wait answers in a row cost about 3 s and then throw.
        /// </summary>
        public BootState GetBootState()
        {
            for (int i = 0; i < 3; i++)
            {
                var bootState = InternalGetBootState();

                // WES/A is sending waiting for sensor response only until it needs to calculate
                // checksum. When the checksum is donne, boot state is sent correctly.
                if (bootState != BootState.WaitingForSensorResposne)
                {
                    return bootState;
                }

                System.Threading.Thread.Sleep(BootStateReadInterval);
            }

            // WaitingForSensorResponseException derives from CalbevioException, so the updater loop
            // records its message and switches to ErrorState.
            throw new WaitingForSensorResponseException("WES/A is not responding");
        }

        /// <summary>
        /// Returns null if the read callback never ran before the scheduling call returned.
        /// </summary>
        public BootloaderInformation ReadVersionInformation()
        {
            BootloaderInformation bootloaderInformation = null;
            // Requests 7 elements of one byte each, and the callback passes the raw bytes straight
            // to BootloaderInformation.
            var readProperty = _builder
                .ReadProperty(BootLoaderVersionPropertyId, BootLoadedObjectIdx, 7, PropertyDataType.UnsignedChar, 1)
                .BuildOperation("Read.Boot.Version", null, data =>
                {
                    bootloaderInformation = new BootloaderInformation(data);
                });
            _communicationController.ScheduleAndWAitUntilAllExecuted(readProperty, Priority.Normal);

            return bootloaderInformation;
        }

        /// <summary>
        /// Restarts the device first and then writes one zero byte to the boot-start property. The
        /// caller waits afterwards for boot mode before it reads the state.
        /// </summary>
        public void SendBootStart()
        {
            _communicationController.Communication.DeviceAccess.Restart();

            var telegram = _builder
                .WriteProperty(BootStartTelegramPropertyId, BootLoadedObjectIdx, new byte[1], PropertyDataType.UnsignedChar, 1)
                .BuildOperation("Write.BootStart", null, null);
            _communicationController.ScheduleAndWAitUntilAllExecuted(telegram, Priority.Normal);
        }

        /// <summary>
        /// Writes the telegram's data unchanged to the property chosen by its type. The operation
        /// name carries the type and the bytes in hex, for example Write.Telegram.Normal.0A|FF.
        /// </summary>
        public void SendTelegram(Telegram telegram)
        {
            var propertyId = GetPropertyId(telegram);
            var propertyDataLength = telegram.Data.Length;
            // The last WriteProperty argument is 1 for the lower block part and 9 for the upper
            // one.
            var physicalBytesReporesentation = telegram.FirmwareBlockPart == FirmwareBlockPart.Lower ? 1 : 9;
            var communicationTelegram = _builder
                .WriteProperty(propertyId, BootLoadedObjectIdx, telegram.Data, PropertyDataType.UnsignedChar, physicalBytesReporesentation)
                .BuildOperation($"Write.Telegram.{telegram.TelegramType}.{string.Join("|", telegram.Data.Select(b => b.ToString("X2")))}", null, null);
            _communicationController.ScheduleAndWAitUntilAllExecuted(communicationTelegram, Priority.Normal);
        }

        /// <summary>
        /// Performs a single one-byte read of the boot-state property. The byte is cast directly to
        /// BootState, so values outside the enum pass through, and callers treat them as unknown.
        /// </summary>
        private BootState InternalGetBootState()
        {
            byte[] internalBootState = null;
            var readBootState = _builder
                .ReadProperty(BootStateTelegramPropertyId, BootLoadedObjectIdx, 1, PropertyDataType.UnsignedChar, 1)
                .BuildOperation("Read.InternalBootState", null, data =>
                {
                    internalBootState = data;
                });
            _communicationController.ScheduleAndWAitUntilAllExecuted(readBootState, Priority.Normal);

            // A missing or wrongly sized answer throws, so no state is ever assumed.
            if (internalBootState != null && internalBootState.Length == 1)
            {
                return (BootState)internalBootState[0];
            }

            throw new InvalidOperationException("Cannot read internal boot state");
        }
    }
}
