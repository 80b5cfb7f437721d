/*
 * Supplies the allowed value ranges for nine channels and their thresholds from two fixed tables
 * indexed by channel number. Value ranges are wider than threshold ranges: temperature, for
 * example, allows -80 to 150 for values but only -30 to 50 for thresholds. Wind speed is the only
 * case that depends on the linked device, whose sensor type can widen it.
 */
using System;
using System.Collections.Generic;
using lanleLor.AnalogDevice;
using lanleLor.Base.Interfaces;

namespace Extension.Calbevio.Model
{
    internal class CalbevioChannelInformation : ICalbevioChannelInformation
    {
        private const byte WindSpeedChannel = 7;

        /// <summary>
        /// Set by the CalbevioDevice constructor; it must be set before channel 7 is queried.
        /// </summary>
        public ICalbevioDevice CalbevioDevice { get; set; }

        /// <summary>
        /// Declared ranges are the same as value ranges, including the wind speed override.
        /// </summary>
        public Tuple<double, double> GetDeclaredMinMaxValuesForChannel(byte channelNumber)
        {
            return GetMinMaxValuesForChannelValue(channelNumber);
        }


        public Tuple<double, double> GetMinMaxValuesForChannelValue(byte channelNumber)
        {
            // Channel 7 becomes 0 to 50 when the device reports a non-pressure sensor. This reads
            // ReadDateTimeConf, so the initial date-time configuration read must already have
            // filled it. Channel numbers above 8 throw ArgumentOutOfRangeException from the list.
            if (channelNumber == WindSpeedChannel && CalbevioDevice.ReadDateTimeConf.SensorType == AnalogDetectedSensorType.NonPressureSensor)
            {
                return new Tuple<double, double>(0, 50);
            }
            return ChannelsMinMaxValues[channelNumber];
        }

        /// <summary>
        /// The threshold number is not used: all thresholds of a channel share one range, and the
        /// wind speed override does not apply here.
        /// </summary>
        public Tuple<double, double> GetMinMaxValuesForThreshold(byte channelNumber, byte thresholdNumber)
        {
            return ThresholdMinMaxValues[channelNumber];
        }

        // Channel
        // [ 0, 1, 2, 3, 4, 5, 6, 7, 8 ]
        private static readonly List<Tuple<double, double>> ThresholdMinMaxValues =
            new List<Tuple<double, double>>
            {
                // Physical: K_Pa, unscalled, adc
                new Tuple<double, double>(0, 100000),
                // Physical: K_Pa, unscalled, adc
                new Tuple<double, double>(0, 100000),
                // Physical: K_Pa unscalled, adc
                new Tuple<double, double>(0, 100000),
                // P_wrt_reference: Pa    0...998
                new Tuple<double, double>(0, 998),
                // isRaining        0,1
                new Tuple<double, double>(0, 1),
                // Temporature -30 ... 50 C
                new Tuple<double, double>(-30, 50),
                // isHeated  0,1
                new Tuple<double, double>(0, 1),
                // Wind_speed 2,5..24
                new Tuple<double, double>(2.5, 24),
                // Height: -50 ... 150    
                new Tuple<double, double>(-50, 150)
            };

        // Channel
        //[ 0, 1, 2, 3, 4, 5, 6, 7, 8 ]
        private static readonly List<Tuple<double, double>> ChannelsMinMaxValues =
            new List<Tuple<double, double>>
            {
                // Physical: K_Pa, unscalled, adc
                new Tuple<double, double>(0, 100000),
                // Physical: K_Pa, unscalled, adc
                new Tuple<double, double>(0, 100000),
                // Physical: K_Pa unscalled, adc
                new Tuple<double, double>(0, 100000),
                // P_wrt_reference: Pa    0...1000
                new Tuple<double, double>(0, 1000),
                // isRaining        0,1
                new Tuple<double, double>(0, 1),
                // Temporature -80 ... 150 C
                new Tuple<double, double>(-80, 150),
                // isHeated  0,1
                new Tuple<double, double>(0, 1),
                // Wind_speed 0..24
                new Tuple<double, double>(0, 24),
                // Height: -90 ... 190    
                new Tuple<double, double>(-90, 190)
            };
    }
}
