using System;
using Lorvinor.Recorder.Core.Dissector;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.MetaData;
using Xunit;

namespace Recorder.Tests
{
    public class DissectorTests
    {
        [Fact]
        public void LData_GivesAddressesServiceAndData()
        {
            var frame = new FrameEvent(DateTime.UtcNow, "R", Convert.FromHexString("2900BCE011010A030300800C1A"));
            Assert.True(frame.IsValidMessage);
            Assert.Equal("1.1.1", frame.SourceAddress.ToString());
            Assert.Equal("1/2/3", frame.DestinationAddress.ToString());
            Assert.Equal(6, frame.HopCount);
            Assert.Equal(Tpci.DataGroup, frame.Tpci);
            Assert.Equal(CytezaAppLayerServices.GroupValueWrite, frame.Apci);
            Assert.Equal("0C 1A", frame.Asdu.ToString());
            Assert.Equal("21 °C", GroupValueFormatter.Default.Format(frame.Asdu, new DatapointTypeId(9, 1)));
        }

        [Fact]
        public void BusmonitorFrames_AckAndConnectedData()
        {
            var ack = new FrameEvent(DateTime.UtcNow, "R", new byte[] { 0x2B, 0x00, 0xCC });
            var busmon = Assert.IsType<CytezaMessageBusmonTp>(ack.Message);
            Assert.True(busmon.IsAck);
            Assert.Equal(TpAck.Ack, busmon.Ack);

            // standard TP frame 1.1.1 -> 1.1.5, connected data #3, DeviceDescriptorRead, checksum
            var data = new FrameEvent(DateTime.UtcNow, "R", new byte[] { 0x2B, 0x00, 0xB0, 0x11, 0x01, 0x11, 0x05, 0x61, 0x4F, 0x00, 0x00 });
            Assert.False(data.Message.IsDestinationGroup);
            Assert.Equal(Tpci.DataConnected, data.Tpci);
            Assert.Equal(3, data.TlSequenceNumber);
            Assert.Equal(CytezaAppLayerServices.DeviceDescriptorRead, data.Apci);

            Assert.False(new FrameEvent(DateTime.UtcNow, "R", new byte[] { 0x29, 0x00, 0xBC }).IsValidMessage);
        }
    }
}
