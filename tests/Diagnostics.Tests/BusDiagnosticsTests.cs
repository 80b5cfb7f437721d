using System;
using System.Threading.Tasks;
using Cyteza.Falcon;
using Cyteza.Falcon.Simulation;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.DPT;
using Xunit;

namespace Diagnostics.Tests
{
    /// <summary>
    /// The bus services the diagnostics tools call (device scan, identification) over the bus
    /// stand-in, and the datapoint decoding of the bus monitor. The tools' view models keep WPF
    /// types and the open project, which do not load under Mono.
    /// </summary>
    public class BusDiagnosticsTests
    {
        private static ICytezaHelper Helper()
        {
            BusTestEnvironment.Init();
            return DIHelper.GetRequiredService<ICytezaHelper>() as ICytezaHelper;
        }

        [Fact]
        public async Task ScanAndIdentify_AnswerMaskSerialAndProgrammingMode()
        {
            var helper = Helper();
            SimulatedBus.Devices[new IndividualAddress(1, 1, 30)] = new SimulatedDevice { DeviceDescriptor0 = 0x57B0, SerialNumber = new byte[] { 0, 0x83, 1, 2, 3, 4 } };

            Assert.Equal(0x57B0, await helper.PingAndGetMaskAsync("1.1.30", null));
            Assert.Equal(0, await helper.PingAndGetMaskAsync("1.1.31", null));
            Assert.Equal(new byte[] { 0, 0x83, 1, 2, 3, 4 }, await helper.GetSerialNumber("1.1.30", null));

            int mode = await helper.SetProgrammingMode("1.1.30", ProgrammingMode.On, 0x57B0, null);
            Assert.Equal(ProgrammingMode.On, await helper.GetProgrammingMode("1.1.30", 0x57B0, null));
            // Blinking passes the last value back: on, then off.
            await helper.SetProgrammingMode("1.1.30", ProgrammingMode.Off, 0x57B0, null, mode);
            Assert.Equal(ProgrammingMode.Off, await helper.GetProgrammingMode("1.1.30", 0x57B0, null));
        }

        [Theory]
        [InlineData("1.1.255", "1.1", true)]
        [InlineData("1.16.1", "1.16", false)]
        public void Addresses_AreCheckedBeforeUse(string individualAddress, string line, bool valid)
        {
            Assert.Equal(valid, Helper().IsValidIndividualAddress(individualAddress));
            Assert.Equal(valid, Helper().IsValidLineAddress(line));
        }

        [Fact]
        public void DatapointTypes_TranslateBothWays()
        {
            var temperature = new TemperatureDataPoint();
            Assert.Equal(new byte[] { 0x0C, 0x1A }, temperature.ToDataPoint(21.0));
            Assert.Equal(-1.0, temperature.FromDataPoint(temperature.ToDataPoint("-1")));
            // -273 needs exponent 4: steps of 0.16, the nearest is -272.96.
            Assert.Equal(-272.96, temperature.FromDataPoint(temperature.ToDataPoint(-273.0)));
            Assert.Equal(670760.96, temperature.FromDataPoint(new byte[] { 0x7F, 0xFF }));

            var scaling = new ScalingDataPoint();
            Assert.Equal(100, scaling.FromDataPoint(new byte[] { 0xFF }));
            Assert.Equal(new byte[] { 128 }, scaling.ToDataPoint("50"));
            Assert.Throws<ArgumentOutOfRangeException>(() => scaling.ToDataPoint(101));

            var dimming = new DimmingControlDataPoint();
            Assert.Equal("Increase 3", dimming.FromDataPoint(new byte[] { 0x0B }));
            Assert.Equal("Decrease 3", dimming.FromDataPoint(dimming.ToDataPoint(-3)));
            Assert.Equal("Stop", dimming.FromDataPoint(new byte[] { 0x08 }));

            Assert.Equal(200, new UnsignedCountDataPoint().FromDataPoint(new byte[] { 200 }));
        }
    }
}
