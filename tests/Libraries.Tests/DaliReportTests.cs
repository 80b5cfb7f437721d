using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVEVIO.DALI.Communication;
using DRAVEVIO.DALI.Interfaces;
using DRAVEVIO.DALI.Model;
using DRAVEVIO.DALI.Reports;
using DRAVEVIO.DALI.Reports.Generators;
using DRAVEVIO.DALI.Utils;
using Xunit;

namespace Libraries.Tests
{
    public class DaliReportTests
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "Libraries.Tests.Dali");

        [Fact]
        public void TxtReport_ListsDevicesAndGroupsPerOutput()
        {
            var device = new GatewayWithTwoLamps();
            var generator = new TxtReportGenerator("Report");
            generator.MakeSureAllDataIsAvailable(device);

            var text = File.ReadAllText(generator.GenerateReport(device, new Keys(), Folder));

            Assert.Contains("Output A", text);
            Assert.Contains("EVG1 (Lamp0)", text);
            Assert.Contains("1 (Hall)", text);
            Assert.Contains("Group2 1 (Hall)", text);
            Assert.Contains("EVG1, EVG3", text);
        }

        [Fact]
        public void HtmlEmergencyReport_FillsTheTemplateWithEncodedValues()
        {
            var device = new GatewayWithTwoLamps();
            var info = new ReportAdditionalInformation { UserName = "Ann" };

            var html = File.ReadAllText(new HtmlReportGenerator("Emergency", false)
                .GenerateEmergencyTestReport(device, new Keys(), Folder, info));

            Assert.DoesNotContain("<!--Data-->", html);
            Assert.Contains("Gateway &lt;1&gt;", html);
            Assert.Contains("<td>EVG3</td>", html);
            Assert.Contains("50%", html);
            Assert.DoesNotContain("<td>EVG1</td>", html);
        }

        [Fact]
        public void IsBelow_PassesOnlyValuesAtOrUnderThresholdMinusTolerance()
        {
            Assert.True(8.IsBelow(10, 2));
            Assert.False(9.IsBelow(10, 2));
            Assert.False(13.IsBelow(10, 2));
        }

        private class Keys : ILocalizedStringProvider
        {
            public string Localize(string input) => input;
        }

        /// <summary>One output; ballasts 0 and 2 in use and both in group 0; ballast 2 is an emergency device.</summary>
        private class GatewayWithTwoLamps : IReportableDaliDevice
        {
            private readonly DaliOutput output = new DaliOutput(0, 64, 16)
            {
                UsedAddresses = new CommunicationEvent(0, new byte[] { 0, 0, 0xA0, 0, 0, 0, 0, 0, 0, 0 }),
                SlaveFailures = new CommunicationEvent(0, null)
            };

            public GatewayWithTwoLamps()
            {
                output.AddToGroup(0, 0);
                output.AddToGroup(0, 2);
            }

            public IEnumerable<DaliOutput> Outputs => new[] { output };
            public string DeviceName { get; set; } = "Gateway <1>";
            public string IndividualAddress => "1.1.5";
            public byte NumberOfDaliOutputs => 1;
            public byte NumberOfBallastsPerOutput => 64;
            public byte NumberOfGroupsPerOutput => 16;
            public void ScheduleAllDataReadOperationsNeededForReportGeneration() { }
            public IEnumerable<EmergencyTestReportDataItem> GetEmergencyTestsData() =>
                new[] { new EmergencyTestReportDataItem(0, 2) { BatteryCappacity = 50 } };
            public bool CheckIfDeviceIsAssignedToSomeGroup(byte channel, byte deviceId, out DaliGroup daliGroup) =>
                output.CheckIfDeviceIsAssignedToSomeGroup(deviceId, out daliGroup);
            public bool CheckIfDeviceIsEmergencyDeviceDiscoveredInRuntime(byte o, byte deviceIndex) => deviceIndex == 2;
            public string GetDeviceTypes(byte channel, byte index) => "LED";
            public string GetName(byte o, byte index, GroupOrDevice groupOrDevice, bool wait = false, bool schedule = false) =>
                groupOrDevice == GroupOrDevice.Device ? "Lamp" + index : "Hall";
            public IEnumerable<int> GetEnabledSlaves(byte channel) => output.UsedAddresses.UsedDevicesIds;
            public IEnumerable<int> GetSlaveFailures(byte channel) => Enumerable.Empty<int>();
        }
    }
}
