using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyteza.Falcon;
using Cyteza.Falcon.Simulation;
using JaldeMex.Omega.UI.Dali.Controls;
using JaldeMex.Omega.UI.Dali.Cyteza;
using Xunit;

namespace Diagnostics.Tests
{
    /// <summary>
    /// The DALI gateway screen's bus work (DaliCytezaHelper) against a gateway of the bus stand-in.
    /// </summary>
    public class DaliGatewayTests
    {
        private const byte Channel = 6;

        private static SimulatedDaliGateway AddGateway(string address, params byte[] lamps)
        {
            BusTestEnvironment.Init();
            var gateway = new SimulatedDaliGateway();
            gateway.Lamps[Channel] = new Dictionary<byte, byte>();
            foreach (byte lamp in lamps)
                gateway.Lamps[Channel][lamp] = 0;
            SimulatedBus.Devices[new IndividualAddress(address)] = gateway;
            return gateway;
        }

        [Fact]
        public async Task ChannelScan_GroupAssignment_AndGroupSwitching()
        {
            var gateway = AddGateway("1.1.20", 0, 1, 4);
            var helper = new DaliCytezaHelperManager().GetOrCreateHelper("1.1.20");
            var reports = new List<(bool, int)>();

            await helper.NewInstallationAsync(Channel, (done, found) => reports.Add((done, found)));
            Assert.Contains((true, 3), reports);

            await helper.SetSingleDeviceConfigurationAsync(Channel, 4, 2);
            await helper.SetSingleDeviceConfigurationAsync(Channel, 1, 2);
            await helper.SetSingleDeviceConfigurationAsync(Channel, 1, null);
            Assert.Equal(2, gateway.Groups[(Channel, 4)]);
            Assert.Equal(SimulatedDaliGateway.NoGroup, gateway.Groups[(Channel, 1)]);

            await helper.SetLightGroupAsync(Channel, 2, true);
            Assert.Equal(0xFF, gateway.Levels[(Channel, 4)]);
            Assert.Equal(0, gateway.Levels[(Channel, 0)]);

            await helper.SetLightAsync(Channel, 0, 0xFF);
            await helper.SetLightGroupAsync(Channel, 2, false);
            Assert.Equal(0, gateway.Levels[(Channel, 4)]);
            Assert.Equal(0xFF, gateway.Levels[(Channel, 0)]);
        }

        [Fact]
        public async Task AbsentGateway_IsACommunicationIssue()
        {
            BusTestEnvironment.Init();
            var helper = new DaliCytezaHelperManager().GetOrCreateHelper("1.1.99");

            var ex = await Assert.ThrowsAsync<DaliException>(() => helper.SetLightAsync(Channel, 0, 0xFF));
            Assert.IsType<CommunicationException>(ex.InnerException);
        }

        [Fact]
        public void LampStates_AreDecodedFromTheStateTable()
        {
            // The first set bit wins: lamp, ballast, converter, lifetime.
            Assert.Equal(DaliDeviceFailureState.LampFailure, DaliCytezaHelper.GetFailureState(0x0F));
            Assert.Equal(DaliDeviceFailureState.ECGFailure, DaliCytezaHelper.GetFailureState(0x06));
            Assert.Equal(DaliDeviceFailureState.LifetimeExceeded, DaliCytezaHelper.GetFailureState(0x08));
            Assert.Equal(DaliDeviceFailureState.None, DaliCytezaHelper.GetFailureState(0x10));
            Assert.Equal(DaliDevicePowerState.On, DaliCytezaHelper.GetPowerState(0xFF));
            Assert.Equal(DaliDevicePowerState.Off, DaliCytezaHelper.GetPowerState(0x00));
            Assert.Equal(DaliDevicePowerState.None, DaliCytezaHelper.GetPowerState(0x80));
        }
    }
}
