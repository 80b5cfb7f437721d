/*
 * Supplies the value and threshold ranges per input channel from two fixed tables, indexed
 * directly by channel number. Channel 7 has a special case: its value range becomes 0 to 50 when
 * the device's date/time configuration reports a wind-speed sensor with a serial-number bit.
 */
using System;
using System.Collections.Generic;
using lanleLor.AnalogDevice;

namespace lanleLor.Calbevio.Model
{
    internal class CalbevioChannelInformation : ICalbevioChannelInformation
    {
        /// <summary>
        /// Channel index of the only range that depends on the detected sensor type.
        /// </summary>
        const byte WindSpeedChannel = 7;
        /// <summary>
        /// One entry per channel, 0 to 8. A channel number of 9 or more throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static readonly List<Tuple<double, double>> ThresholdMinMaxValues =
            new List<Tuple<double,double>>()
            {
                new Tuple<double, double>(0,100000L),
                new Tuple<double, double>(0,100000L),
                new Tuple<double, double>(0,100000L),
                new Tuple<double, double>(0,998),
                new Tuple<double, double>(0,1),
                new Tuple<double, double>(-30,50),
                new Tuple<double, double>(0,1),
                new Tuple<double, double>(2.5,24),
                new Tuple<double, double>(-50,150),
            };

        static readonly List<Tuple<double, double>> ChannelsMinMaxValues =
            new List<Tuple<double, double>>()
            {
                new Tuple<double, double>(0,100000L),
                new Tuple<double, double>(0,100000L),
                new Tuple<double, double>(0,100000L),
                new Tuple<double, double>(0,1000),
                new Tuple<double, double>(0,1),
                new Tuple<double, double>(-80,150),
                new Tuple<double, double>(0,1),
                new Tuple<double, double>(0,24),
                new Tuple<double, double>(-90,190),
            };


        /// <summary>
        /// Must be set before channel 7 is queried. The CalbevioDevice constructor does this.
        /// </summary>
        public ICalbevioDevice CalbevioDevice { get; set; }

        public Tuple<double, double> GetDeclaredMinMaxValuesForChannel(byte channelNumber)
        {
            return GetMinMaxValuesForChannelValue(channelNumber);
        }

        public Tuple<double, double> GetMinMaxValuesForChannelValue(byte channelNumber)
        {
            // The sensor type is read only for channel 7. If ReadDateTimeConf has not been read
            // yet, that access throws NullReferenceException.
            if (channelNumber==WindSpeedChannel &&
                CalbevioDevice.ReadDateTimeConf.SensorType ==
                AnalogDetectedSensorType.WindSpeedSensorWithSerialNumberBit)
            {
                return new Tuple<double, double>(0,50);
            }
            return ChannelsMinMaxValues[channelNumber];
        }

        /// <summary>
        /// thresholdNumber is not used, so all thresholds of a channel share one range.
        /// </summary>
        public Tuple<double, double> GetMinMaxValuesForThreshold(byte channelNumber, byte thresholdNumber)
        {
                return ThresholdMinMaxValues[channelNumber];
        }
    }
}
