using System;
using Cyteza.Bus.Common;
using Cyteza.Falcon.ManufacturerSdk;

namespace DimmerLoadTester
{
    /// <summary>
    /// Load types that the dimmer's auto-test tells apart.
    /// </summary>
    public enum e_load_types
    {
        UNKNOWN,
        RES,
        IND,
        CAP_BOTH,
        CAP_TRAILING
    }

    /// <summary>
    /// Dimmer commands over the bus. Each channel has a mailbox in the dimmer's memory: the tool
    /// writes a command (code and parameters) to it; the dimmer answers with a pending code
    /// (4 = done, 0 = nothing to do, other values = busy), the test status (2 = finished) and the
    /// result block (12 bytes of measurements followed by 80 waveform samples).
    /// </summary>
    class DeviceOperations : IDisposable
    {
        const uint CHANNEL_BASE = 0x4000;
        const uint CHANNEL_SIZE = 0x80;
        const uint OFFSET_COMMAND = 0x00;
        const uint OFFSET_PENDING = 0x10;
        const uint OFFSET_STATUS = 0x11;
        const uint OFFSET_RESULT = 0x20;
        const int RESULT_LENGTH = 92;

        const byte CMD_START_TEST = 1;
        const byte CMD_READ_STS = 2;
        const byte CMD_READ_RESULT = 3;
        const byte CMD_START_DRIVING = 4;
        const byte CMD_SET_DRIVING_VAL = 5;
        const byte CMD_MEASURE_CURRENT = 6;
        const byte CMD_STOP_DRIVING = 7;

        readonly Bus _bus;
        Device _device;

        public DeviceOperations(Bus bus)
        {
            _bus = bus;
        }

        /// <summary>
        /// Opens the dimmer at the address (closing the one opened before); false when it does not answer.
        /// </summary>
        public bool OpenDevice(IndividualAddress address)
        {
            if (_device != null)
                _device.Dispose();
            _device = null;
            try
            {
                _device = _bus.OpenDevice(address);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void StartTest(int ch) { Send(ch, CMD_START_TEST); }

        public void ReadSts(int ch) { Send(ch, CMD_READ_STS); }

        public byte GetSts(int ch) { return Read(ch, OFFSET_STATUS, 1)[0]; }

        public void ReadResult(int ch) { Send(ch, CMD_READ_RESULT); }

        public byte[] GetResult(int ch) { return Read(ch, OFFSET_RESULT, RESULT_LENGTH); }

        public byte GetPending(int ch) { return Read(ch, OFFSET_PENDING, 1)[0]; }

        /// <summary>
        /// Mode 0 drives the load trailing edge, mode 1 leading edge.
        /// </summary>
        public void StartDriving(int ch, int mode) { Send(ch, CMD_START_DRIVING, (byte)mode); }

        public void SetDrivingVal(int ch, ushort val) { Send(ch, CMD_SET_DRIVING_VAL, (byte)val, (byte)(val >> 8)); }

        public void MeasureCurrent(int ch) { Send(ch, CMD_MEASURE_CURRENT); }

        public void StopDriving(int ch) { Send(ch, CMD_STOP_DRIVING); }

        void Send(int ch, params byte[] command)
        {
            _device.WriteMemory(CHANNEL_BASE + (uint)ch * CHANNEL_SIZE + OFFSET_COMMAND, command);
        }

        byte[] Read(int ch, uint offset, int count)
        {
            return _device.ReadMemory(CHANNEL_BASE + (uint)ch * CHANNEL_SIZE + offset, count);
        }

        public void Dispose()
        {
            if (_device != null)
                _device.Dispose();
            _device = null;
        }
    }
}
