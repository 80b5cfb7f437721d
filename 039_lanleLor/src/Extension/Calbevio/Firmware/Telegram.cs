/*
 * Holds one firmware update message made of the block part, telegram type and raw bytes given to
 * the constructor. Two messages are equal when all three members match, and the bytes can be shown
 * as hex text. None of the members change after construction.
 */
using System.Linq;

namespace Extension.Calbevio.Firmware
{
    public class Telegram
    {
        public FirmwareBlockPart FirmwareBlockPart { get; private set; }

        public TelegramType TelegramType { get; private set; }

        public byte[] Data { get; private set; }

        public Telegram(FirmwareBlockPart firmwareBlockPart, TelegramType telegramType, byte[] data)
        {
            this.FirmwareBlockPart = firmwareBlockPart;
            this.TelegramType = telegramType;
            this.Data = data;
        }

        /// <summary>
        /// Arrays are compared element by element, so telegrams built from separate arrays with
        /// equal contents are equal; if either Data is null, distinct instances are never equal.
        /// </summary>
        protected bool Equals(Telegram other)
        {
            if (this.Data == null || other.Data == null) return false;
            return this.Data.SequenceEqual(other.Data) && this.FirmwareBlockPart == other.FirmwareBlockPart &&
                   this.TelegramType == other.TelegramType;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a plain
            // Telegram.
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((Telegram)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The three members are folded together with the multiplier 397, unchecked so that
                // overflow wraps around instead of throwing.
                return ((((this.Data != null ? this.Data.Aggregate(0, (h, b) => h * 31 + b) : 0) * 397) ^ (int)this.FirmwareBlockPart) * 397) ^
                       (int)this.TelegramType;
            }
        }

        public override string ToString()
        {
            // Each byte becomes two uppercase hex digits with a 0x prefix, joined by commas, so
            // bytes 0x01 and 0xAB give "0x01,0xAB".
            return string.Join(",", this.Data.Select(b => "0x" + b.ToString("X2")));
        }
    }
}
