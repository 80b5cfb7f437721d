using System;
using System.Globalization;

namespace lanleLor.AnalogDevice.Communication.Parsers
{
    /// <summary>
    /// The device clock: bytes 0 to 2 day, month and year (since 2000), 3 to 5 hour, minute and
    /// second, 6 the day of the week, 7 the error flags (bit 0 no time signal, bit 1 sync error,
    /// bit 2 time invalid).
    /// </summary>
    public class RdDateTime
    {
        public RdDateTime(byte[] bytes)
        {
            if (bytes[1] >= 1 && bytes[1] <= 12 && bytes[0] >= 1 && bytes[0] <= DateTime.DaysInMonth(2000 + bytes[2], bytes[1]))
                Date = new DateTime(2000 + bytes[2], bytes[1], bytes[0]).ToString("d", CultureInfo.CurrentCulture);
            else
                Date = "-";
            Time = new TimeSpan(bytes[3] % 24, bytes[4] % 60, bytes[5] % 60);
            DayOfWeek = bytes[6];
            NoTimeSignal = (bytes[7] & 0x01) != 0 ? AnalogError.Error : AnalogError.NoError;
            SyncError = (bytes[7] & 0x02) != 0 ? AnalogError.Error : AnalogError.NoError;
            TimeInvalid = (bytes[7] & 0x04) != 0 ? AnalogError.Error : AnalogError.NoError;
        }

        public string Date { get; }
        public TimeSpan Time { get; }
        public byte DayOfWeek { get; }
        public AnalogError NoTimeSignal { get; }
        public AnalogError SyncError { get; }
        public AnalogError TimeInvalid { get; }
    }

    /// <summary>
    /// The GPS position: bytes 0 to 2 longitude and 3 to 5 latitude (signed, 1/10000 degree),
    /// 6 and 7 the height above sea level in metres, byte 8 the GPS data quality (bits 0-1) and the
    /// detected sensor (bits 2-3).
    /// </summary>
    public class RdGeoPosition
    {
        public RdGeoPosition(byte[] bytes)
        {
            Longitude = ToInt24(bytes, 0);
            Latitude = ToInt24(bytes, 3);
            HeightAboveSeaLevel = BitConverter.ToUInt16(bytes, 6);
            GPSDataQuality = (AnalogGPSDataQuality)(bytes[8] & 0x03);
            DetectedSensorType = (AnalogDetectedSensorType)((bytes[8] >> 2) & 0x03);
        }

        public int Longitude { get; }
        public int Latitude { get; }
        public ushort HeightAboveSeaLevel { get; }
        public AnalogGPSDataQuality GPSDataQuality { get; }
        public AnalogDetectedSensorType DetectedSensorType { get; }

        private static int ToInt24(byte[] bytes, int offset)
        {
            var value = bytes[offset] | (bytes[offset + 1] << 8) | (bytes[offset + 2] << 16);
            return (value & 0x800000) != 0 ? value - 0x1000000 : value;
        }
    }

    /// <summary>The device state: bit 0 of byte 0 tells that the external sensor does not answer.</summary>
    public class RdDevData
    {
        public RdDevData(byte[] bytes)
        {
            ExtSensorCommunicationFail = (bytes[0] & 0x01) != 0 ? AnalogError.Error : AnalogError.NoError;
        }

        public AnalogError ExtSensorCommunicationFail { get; }
    }

    /// <summary>
    /// The clock configuration: byte 0 the time format, byte 1 the detected sensor, bytes 2 and 3
    /// the signed UTC offset in hours and minutes.
    /// </summary>
    public class ReadDateTimeConf
    {
        public ReadDateTimeConf(byte[] bytes)
        {
            TimeFormat = (TimeFormat)bytes[0];
            SensorType = (AnalogDetectedSensorType)bytes[1];
            UTCOffsetHours = (sbyte)bytes[2];
            UTCOffsetMinutes = (sbyte)bytes[3];
        }

        public TimeFormat TimeFormat { get; }
        public AnalogDetectedSensorType SensorType { get; }
        public int UTCOffsetHours { get; }
        public int UTCOffsetMinutes { get; }
    }

    /// <summary>
    /// The configuration of one value memory (logger): byte 0 its instance, 1 whether it is in
    /// use, 2 which value it stores, 3 the store cycle, 4 the channel it samples.
    /// </summary>
    public class LoggerConfiguration
    {
        public LoggerConfiguration(byte[] bytes)
        {
            InstanceNumber = bytes[0];
            InUse = bytes[1] == 1 ? AnalogNoYes.Yes : AnalogNoYes.No;
            StoreValueType = (StoreValueType)bytes[2];
            StoreCycle = bytes[3];
            SampleChannel = bytes[4];
        }

        public byte InstanceNumber { get; }
        public AnalogNoYes InUse { get; }
        public StoreValueType StoreValueType { get; }
        public byte StoreCycle { get; }
        public byte SampleChannel { get; }
    }

    /// <summary>
    /// One stored value of a value memory: byte 0 the memory, 1 the item index, 2 whether the item
    /// holds a value, 3 and 4 the raw value (signed), 5 the day of the week (bits 5-7) and hour
    /// (bits 0-4), 6 the minute.
    /// </summary>
    public class LoggerData
    {
        private static readonly string[] Days = { "Mo", "Tu", "We", "Th", "Fr", "Sa", "Su", "-" };

        public LoggerData(byte[] bytes)
        {
            LoggerInstance = bytes[0];
            ItemIndex = bytes[1];
            ItemValid = bytes[2] != 0;
            Value = BitConverter.ToInt16(bytes, 3);
            DayOfWeek = (byte)(bytes[5] >> 5);
            Hour = (byte)(bytes[5] & 0x1F);
            Minute = bytes[6];
        }

        public byte LoggerInstance { get; }
        public byte ItemIndex { get; }
        public bool ItemValid { get; }
        public short Value { get; }
        public byte DayOfWeek { get; }
        public byte Hour { get; }
        public byte Minute { get; }

        public override string ToString() => $"{Days[DayOfWeek]} {Hour:D2}:{Minute:D2}";
    }

    /// <summary>
    /// The configuration of one logic gate: byte 0 whether it is in use, byte 1 its function,
    /// bytes 2 to 5 its four inputs (raw input codes a device-specific renderer turns into text).
    /// </summary>
    public class LogicConfiguration
    {
        public LogicConfiguration(byte index, byte[] bytes)
        {
            Index = index;
            InUse = bytes[0] == 1 ? AnalogNoYes.Yes : AnalogNoYes.No;
            Function = (LogicFunction)bytes[1];
            Inputs = new[] { bytes[2], bytes[3], bytes[4], bytes[5] };
        }

        public byte Index { get; }
        public AnalogNoYes InUse { get; }
        public LogicFunction Function { get; }
        public byte[] Inputs { get; }
    }
}
