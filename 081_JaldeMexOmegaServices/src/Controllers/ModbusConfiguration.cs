/*
 * Holds the controller's Modbus serial settings with change notification, starting enabled and
 * auto-configured at 19200 bit/s with even parity. GetAllBitrates and GetAllParities give the
 * choices a picker offers, while the setters themselves accept any value.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.Services.Controllers
{
    public class ModbusConfiguration : NotifyPropertyChangedBase
    {
        private bool _enabled = true;
        private bool _autoConfigure = true;
        private int _bitrate = 19200;
        private ModbusParity _parity = ModbusParity.Even;
        /// <summary>
        /// No initializer, so the duplex mode starts at the enum's zero value.
        /// </summary>
        private ModbusDuplex _duplexMode;

        public bool Enabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    OnPropertyChanged(nameof(Enabled));
                }
            }
        }

        public bool AutoConfigure
        {
            get => _autoConfigure;
            set
            {
                if (_autoConfigure != value)
                {
                    _autoConfigure = value;
                    OnPropertyChanged(nameof(AutoConfigure));
                }
            }
        }
        /// <summary>
        /// Any int is stored here and the _bitrates list is not enforced, so a value such as 14400
        /// is kept even though no picker offers it.
        /// </summary>
        public int Bitrate
        {
            get => _bitrate;
            set
            {
                if (_bitrate != value)
                {
                    _bitrate = value;
                    OnPropertyChanged(nameof(Bitrate));
                }
            }
        }
        public ModbusParity Parity
        {
            get => _parity;
            set
            {
                if (_parity != value)
                {
                    _parity = value;
                    OnPropertyChanged(nameof(Parity));
                }
            }
        }

        public ModbusDuplex DuplexMode
        {
            get => _duplexMode;
            set
            {
                if (_duplexMode != value)
                {
                    _duplexMode = value;
                    OnPropertyChanged(nameof(DuplexMode));
                }
            }
        }

        /// <summary>
        /// Standard serial rates in ascending order from 1200 to 500000; the default 19200 is among
        /// them, so the default appears in the list.
        /// </summary>
        private static readonly int[] _bitrates = new[]
            {
                1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 500000
            };

        /// <summary>
        /// Returns the static array itself, shared by every caller.
        /// </summary>
        public static IEnumerable<int> GetAllBitrates() => _bitrates;

        public static IEnumerable<ModbusParity> GetAllParities() => Enum.GetValues(typeof(ModbusParity)).Cast<ModbusParity>();
    }
}
