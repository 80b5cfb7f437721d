/*
 * Converts values between device and display form. Channel values pass through unchanged.
 * Thresholds are multiplied or divided by a per-channel factor, and memory values follow rules
 * chosen by their source number.
 */
namespace lanleLor.Calbevio.Model
{
    using lanleLor.AnalogDevice.Communication.Parsers;
    using lanleLor.AnalogDevice.Interfaces;

    using System;
    using System.Collections.Generic;

    public class CalbevioScallingService : ICalbevioScallingService
    {
        /// <summary>
        /// Every factor for channels 0 to 8 is 1, so threshold scaling changes only the type: byte
        /// and int come back as double. A channel outside 0 to 8 throws KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<int, double> ThresholdScallingFactors = new Dictionary<int, double>()
                                                                                        {
                                                                                            { 0, 1 },
                                                                                            { 1, 1 },
                                                                                            { 2, 1 },
                                                                                            { 3, 1 },
                                                                                            { 4, 1 },
                                                                                            { 5, 1 },
                                                                                            { 6, 1 },
                                                                                            { 7, 1 },
                                                                                            { 8, 1 },
                                                                                        };

        public object ScaleChannelValue(int channel, object value, ChannelConfiguration channelConfiguration)
        {
            return value;
        }

        public object DescaleChannelValue(int channel, object value, ChannelConfiguration channelConfiguration)
        {
            return value;
        }

        public object ScaleThresholdValue(int channel, object value)
        {
            // Boxed values match only their exact type, so short, long or decimal fall through and
            // are returned unchanged. For example, byte 50 gives 50.0, and float 3.14159f gives
            // 3.14.
            if (value is byte)
            {
                return ((byte)value) * CalbevioScallingService.ThresholdScallingFactors[channel];
            }

            if (value is int)
            {
                return ((int)value) * CalbevioScallingService.ThresholdScallingFactors[channel];
            }

            if (value is float)
            {
                return Math.Round(((float)value) * CalbevioScallingService.ThresholdScallingFactors[channel], 2);
            }

            if (value is double)
            {
                return Math.Round(((double)value) * CalbevioScallingService.ThresholdScallingFactors[channel], 2);
            }

            return value;
        }

        /// <summary>
        /// This is the reverse of ScaleThresholdValue. With factor 1, int 7 comes back as double
        /// 7.0, not as an int, and floating values are again rounded to two places.
        /// </summary>
        public object DescaleThresholdValue(int channel, object value)
        {
            if (value is byte)
            {
                return ((byte)value) / CalbevioScallingService.ThresholdScallingFactors[channel];
            }

            if (value is int)
            {
                return ((int)value) / CalbevioScallingService.ThresholdScallingFactors[channel];
            }

            if (value is float)
            {
                return Math.Round(((float)value) / CalbevioScallingService.ThresholdScallingFactors[channel], 2);
            }

            if (value is double)
            {
                return Math.Round(((double)value) / CalbevioScallingService.ThresholdScallingFactors[channel], 2);
            }

            return value;
        }

        /// <summary>
        /// Sources 0 to 2 multiply a short by 1000. Sources 5, 7 and 8 divide a short by 10. Source
        /// 3, sources 4 and 6, anything from 9 upward, and every non-short value are returned as
        /// they came.
        /// </summary>
        public object ScaleMemoryValue(int source, object value)
        {
            switch (source)
            {
                case 0:
                case 1:
                case 2:
                {
                    if (value is short)
                    {
                        // Multiplying a short by an int gives an int, so short 12 becomes int
                        // 12000 and larger values such as 32767 do not overflow.
                        return (((short)value) * 1000);
                    }

                    return value;
                }

                case 3:
                {
                    return value;
                }

                case 5:
                case 7:
                case 8:
                {
                    if (value is short)
                    {
                        // Dividing by 10.0 avoids integer division, so 215 becomes 21.5f and not
                        // 21.
                        return (float)(((short)value) / 10.0);
                    }

                    return value;
                }

                default:
                    return value;
            }
        }
    }
}
