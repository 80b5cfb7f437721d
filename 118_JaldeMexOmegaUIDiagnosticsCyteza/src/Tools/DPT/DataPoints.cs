/*
 * The datapoint types the bus message monitor decodes (DataPointTranslator finds them by
 * reflection): 3.007 dimming control, 5.001 scaling (percent), 5.010 counter value (0..255) and
 * 9.001 temperature (two-byte float, degrees Celsius).
 */
using System;
using System.Globalization;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.DPT
{
    /// <summary>
    /// 3.007: four bits, the highest the direction (1 increase, 0 decrease) and the three lowest
    /// the step code (0 stops). As a number it is the signed step: 3 increases by step 3, -3
    /// decreases by step 3, 0 stops.
    /// </summary>
    internal class DimmingControlDataPoint : DataPoint
    {
        public override string[] Ids => new[] { "3.007" };

        public override object FromDataPoint(string data) => FromDataPoint(ToDataPoint(data));

        public override object FromDataPoint(byte[] data)
        {
            int step = data[data.Length - 1] & 0x07;
            bool increase = (data[data.Length - 1] & 0x08) != 0;
            return step == 0 ? "Stop" : (increase ? "Increase " : "Decrease ") + step;
        }

        public override byte[] ToDataPoint(string value) => ToDataPoint(int.Parse(value, CultureInfo.InvariantCulture));

        public override byte[] ToDataPoint(object value)
        {
            int step = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            if (step < -7 || step > 7)
                throw new ArgumentOutOfRangeException(nameof(value));
            return new[] { (byte)(step > 0 ? 0x08 | step : -step) };
        }
    }

    /// <summary>
    /// 5.001: one byte, 0..255 standing for 0..100 %.
    /// </summary>
    internal class ScalingDataPoint : DataPoint
    {
        public override string[] Ids => new[] { "5.001" };

        public override object FromDataPoint(string data) => FromDataPoint(ToDataPoint(data));

        public override object FromDataPoint(byte[] data) => (int)Math.Round(data[data.Length - 1] * 100 / 255.0, MidpointRounding.AwayFromZero);

        public override byte[] ToDataPoint(string value) => ToDataPoint(double.Parse(value.TrimEnd('%', ' '), CultureInfo.InvariantCulture));

        public override byte[] ToDataPoint(object value)
        {
            double percent = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (percent < 0 || percent > 100)
                throw new ArgumentOutOfRangeException(nameof(value));
            return new[] { (byte)Math.Round(percent * 255 / 100, MidpointRounding.AwayFromZero) };
        }
    }

    /// <summary>
    /// 5.010: one byte, the counter value itself (0..255).
    /// </summary>
    internal class UnsignedCountDataPoint : DataPoint
    {
        public override string[] Ids => new[] { "5.010" };

        public override object FromDataPoint(string data) => FromDataPoint(ToDataPoint(data));

        public override object FromDataPoint(byte[] data) => (int)data[data.Length - 1];

        public override byte[] ToDataPoint(string value) => ToDataPoint(int.Parse(value, CultureInfo.InvariantCulture));

        public override byte[] ToDataPoint(object value) => new[] { checked((byte)Convert.ToInt32(value, CultureInfo.InvariantCulture)) };
    }

    /// <summary>
    /// 9.001: two bytes MEEEEMMM MMMMMMMM, the value being 0.01 * M * 2^E with M an 11-bit
    /// mantissa in two's complement whose sign is the highest bit (for example 0C 1A is 21.0).
    /// </summary>
    internal class TemperatureDataPoint : DataPoint
    {
        public override string[] Ids => new[] { "9.001" };

        public override object FromDataPoint(string data) => FromDataPoint(ToDataPoint(data));

        public override object FromDataPoint(byte[] data)
        {
            if (data.Length < 2)
                throw new ArgumentException("A two-byte float needs two bytes.", nameof(data));
            int raw = (data[data.Length - 2] << 8) | data[data.Length - 1];
            int mantissa = raw & 0x07FF;
            if ((raw & 0x8000) != 0)
                mantissa -= 2048;
            int exponent = (raw >> 11) & 0x0F;
            return Math.Round(0.01 * mantissa * (1 << exponent), 2);
        }

        public override byte[] ToDataPoint(string value) => ToDataPoint(double.Parse(value, CultureInfo.InvariantCulture));

        public override byte[] ToDataPoint(object value)
        {
            // The smallest exponent whose mantissa fits, rounded once (the nearest value the type holds).
            double hundredths = Convert.ToDouble(value, CultureInfo.InvariantCulture) * 100;
            int exponent = 0;
            long mantissa = (long)Math.Round(hundredths, MidpointRounding.AwayFromZero);
            while ((mantissa < -2048 || mantissa > 2047) && exponent <= 15)
            {
                exponent++;
                mantissa = (long)Math.Round(hundredths / (1 << exponent), MidpointRounding.AwayFromZero);
            }
            if (exponent > 15)
                throw new ArgumentOutOfRangeException(nameof(value));
            int raw = (mantissa < 0 ? 0x8000 : 0) | (exponent << 11) | ((int)mantissa & 0x07FF);
            return new[] { (byte)(raw >> 8), (byte)raw };
        }
    }
}
