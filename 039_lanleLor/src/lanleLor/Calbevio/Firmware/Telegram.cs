/*
 * Holds one firmware telegram: its position in a block pair, its type and its data bytes. Equality
 * compares the data byte by byte together with the part and type.
 */
using System;
using System.Linq;

namespace lanleLor.Calbevio.Firmware
{
    public class Telegram
    {
        public FirmwareBlockPart FirmwareBlockPart { get; private set; }
        public TelegramType TelegramType { get; private set; }
        public Byte[] Data { get; private set; }

        public Telegram(FirmwareBlockPart firmwareBlockPart, TelegramType telegramType, Byte[] data)
        {
            FirmwareBlockPart = firmwareBlockPart;
            TelegramType = telegramType;
            Data = data;
        }

        protected bool Equals(Telegram other)
        {
            // Through this overload, a telegram with null Data equals nothing. Equals(object)
            // still returns true for the same instance, because it checks the reference first.
            if (Data == null || other.Data == null) return false;
            return Data.SequenceEqual(other.Data) && FirmwareBlockPart == other.FirmwareBlockPart && TelegramType == other.TelegramType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Telegram)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (((Data != null ? Data.Aggregate(17, (h, b) => unchecked(h * 31 + b)) : 0) * 397) ^ (int)FirmwareBlockPart) * 397 ^ (int)TelegramType;
            }
        }

        public override string ToString()
        {
            // Formats the bytes, for example {1, 171}, as "0x01,0xAB".
            return string.Join(",", Data.Select(b => "0x" + b.ToString("X2")));
        }
    }
}
