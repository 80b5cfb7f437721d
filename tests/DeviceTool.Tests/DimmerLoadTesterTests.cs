using System;
using System.Linq;
using System.Reflection;
using Cyteza.Bus.Common;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Falcon.ManufacturerSdk;
using Xunit;

namespace DeviceTool.Tests
{
    /// <summary>
    /// 031: the dimmer operations over the in-memory bus and DataManager's reading of their results
    /// (both internal to the program, so reached by name).
    /// </summary>
    [Collection("Bus")]
    public class DimmerLoadTesterTests
    {
        private static readonly Assembly Program = typeof(DimmerLoadTester.DimmerLoadTester).Assembly;

        private static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(method, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .Invoke(target is Type ? null : target, args);
        }

        private static object DataManager(string field) =>
            Program.GetType("DimmerLoadTester.DataManager").GetField(field).GetValue(null);

        /// <summary>Answer block: currents and powers, flags, then 80 waveform samples.</summary>
        private static byte[] Result(ushort flags, byte sample)
        {
            byte[] result = new byte[92];
            result[2] = 100;                  // trailing current
            result[4] = 50;                   // trailing power
            result[10] = (byte)flags;
            result[11] = (byte)(flags >> 8);
            for (int i = 12; i < 92; i++) result[i] = sample;
            return result;
        }

        [Fact]
        public void AutoTestCommandsReachTheDimmerAndItsResultGivesTheLoadType()
        {
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB test", DeviceIndex = 7 });
            SimulatedBusDevice dimmer = SimulatedBus.AddDevice("1.1.77", 0x07B0);
            dimmer.Memory[0x4010] = 4;   // command done
            dimmer.Memory[0x4011] = 2;   // test finished
            byte[] answer = Result(8, 20);
            for (uint i = 0; i < answer.Length; i++) dimmer.Memory[0x4020 + i] = answer[i];

            Bus bus = new Bus(SimulatedBus.UsbInterfaces.Last());
            bus.Connect();
            object operations = Activator.CreateInstance(Program.GetType("DimmerLoadTester.DeviceOperations"), bus);
            Assert.False((bool)Call(operations, "OpenDevice", new IndividualAddress("1.1.78")));
            Assert.True((bool)Call(operations, "OpenDevice", new IndividualAddress("1.1.77")));

            Call(operations, "StartTest", 0);
            Assert.Equal(1, dimmer.Memory[0x4000]);
            Assert.Equal((byte)4, Call(operations, "GetPending", 0));
            Assert.Equal((byte)2, Call(operations, "GetSts", 0));
            Call(operations, "SetDrivingVal", 0, (ushort)25000);
            Assert.Equal(new byte[] { 5, 0xA8, 0x61 }, new[] { dimmer.Memory[0x4000], dimmer.Memory[0x4001], dimmer.Memory[0x4002] });

            byte[] result = (byte[])Call(operations, "GetResult", 0);
            Call(Program.GetType("DimmerLoadTester.DataManager"), "AutotestProcessResult", result, false);
            Assert.Equal(DimmerLoadTester.e_load_types.RES, DataManager("load_type"));
            Assert.True((bool)DataManager("test_ok"));
            Call(operations, "Dispose");
        }

        [Fact]
        public void AutoTestKeepsTheOvervoltageWarningBesideTheSmallLoadWarning()
        {
            Call(Program.GetType("DimmerLoadTester.DataManager"), "AutotestProcessResult", Result(8 | 1, 20), false);
            string warnings = (string)DataManager("Warnings");
            Assert.Contains("OVERVOLTAGE DETECTED", warnings);
            Assert.Contains("THE LOAD IS SMALL", warnings);
        }

        [Fact]
        public void AutoTestTakesASineShapedResistiveWaveformAsResistive()
        {
            byte[] result = Result(8, 0);
            for (int i = 16; i < 80; i++) result[12 + i] = (byte)(int)(100 * Math.Sin(Math.PI * (i - 15) / 80));
            Program.GetType("DimmerLoadTester.DataManager").GetField("small_load_wrng").SetValue(null, false);
            Call(Program.GetType("DimmerLoadTester.DataManager"), "AutotestProcessResult", result, false);
            Assert.Equal(DimmerLoadTester.e_load_types.RES, DataManager("load_type"));
            Assert.False((bool)DataManager("small_load_wrng"));
        }

        [Fact]
        public void AutoTestResultWithoutWaveformIsTooSmallALoad()
        {
            Call(Program.GetType("DimmerLoadTester.DataManager"), "AutotestProcessResult", Result(8, 0), false);
            Assert.Equal(DimmerLoadTester.e_load_types.UNKNOWN, DataManager("load_type"));
            Assert.Contains("TOO SMALL", (string)DataManager("Warnings"));
        }
    }
}
