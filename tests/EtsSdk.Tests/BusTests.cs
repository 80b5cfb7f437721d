using System;
using System.Linq;
using Cyteza.Ets.Sdk.LoadControls;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.PlugIn;
using Cyteza.Falcon.ManufacturerSdk;
using Xunit;

namespace EtsSdk.Tests
{
    /// <summary>Group communication, network management and load procedures, on the simulated bus.</summary>
    [Collection("Simulated bus")]
    public class BusTests : IDisposable
    {
        public BusTests()
        {
            SimulatedBus.Clear();
        }

        public void Dispose()
        {
            SimulatedBus.Clear();
        }

        [Fact]
        public void WritesAGroupValueAndReadsItBack()
        {
            var root = SimulatedHost.OpenProject(out _);

            using (CytezaCommunicationSync communication = root.CreateSyncCytezaGroupCommunication())
            {
                communication.GroupCommunicationWrite(0x0901, 6, true, new byte[] { 1 });

                Assert.Equal(new byte[] { 1 }, SimulatedBus.GroupTelegrams.Single(t => t.Key.Value == "1/1/1").Value);
                Assert.Equal(new byte[] { 1 }, communication.GroupCommunicationReadSync(0x0901, 6));
                Assert.Null(communication.GroupCommunicationReadSync(0x0902, 6));
            }
        }

        [Fact]
        public void ScansAndPingsTheDevicesOfALine()
        {
            SimulatedBus.AddDevice("1.1.1", 0x07B0);
            SimulatedBus.AddDevice("1.1.7", 0x07B0);
            SimulatedBus.AddDevice("1.2.1", 0x07B0);
            var root = SimulatedHost.OpenProject(out _);
            var line = root.Projects.Single().Installations.Single().Areas[0].Lines[0];

            using (NetworkManagement management = root.CreateNetworkManagement(line))
            {
                Assert.Equal("TP", management.LocalGatewayConfiguration.MediumType.Name);
                Assert.Equal(new uint[] { 0x1101, 0x1107 }, management.IndividualAddressScan("1.1", () => false));
                Assert.Equal(0x1107u, management.Ping(0x1107));
                Assert.Null(management.Ping(0x1102));
            }
        }

        /// <summary>A load procedure goes out as records and comes back as the same load controls.</summary>
        [Fact]
        public void LoadControlsRoundTripThroughTheirRecords()
        {
            var root = SimulatedHost.OpenProject(out _);
            var device = root.Projects.Single().Installations.Single().AllDevices.First();
            var procedure = new DownloadProcedure(device);
            procedure.LoadControls.Add(new Connect());
            procedure.LoadControls.Add(new AbsSegment(3, 0x4400, 8, 0x32, 2, 0, 0));
            procedure.LoadControls.Add(new WriteProp(0, 11, 1, 1, new byte[] { 0xAB, 0xCD }));
            procedure.LoadControls.Add(new Restart());

            var read = HawkTypeConversion.ToSdk(device, HawkTypeConversion.ToHawk(procedure).Procedure);

            Assert.Equal(new[] { typeof(Connect), typeof(AbsSegment), typeof(WriteProp), typeof(Restart) }, read.LoadControls.Select(c => c.GetType()));
            var segment = (AbsSegment)read.LoadControls[1];
            Assert.Equal(3, segment.LsmIndex);
            Assert.Equal(0x4400, segment.Address);
            Assert.Throws<NotSupportedException>(() => segment.ObjectType);
            Assert.Equal(new byte[] { 0xAB, 0xCD }, ((WriteProp)read.LoadControls[2]).InlineData);
            Assert.Contains("<LdCtrlAbsSegment", procedure.LoadControls.GetLoadControlXml());
        }
    }
}
