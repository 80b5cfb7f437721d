/*
 * Builds an indirect write request from the property's Data bytes, places the channel and the
 * value into it, and writes it to the device. It then reads the property back only to log the
 * device's return code. Execute returns null, so callers get no results from a write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;
using lanleLor.Utils;

namespace lanleLor.Communication.Operations
{
    public class IndirectWriteOperation : IndirectOperationBase
    {
        public IndirectWriteOperation(IOperationRequest operationRequest, Base.DeviceInfo deviceInfo)
            : base(operationRequest, deviceInfo)
        {
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRate)
        {
            var data = 
                ArrayUtils.ConvertToByteArray(DeviceInfoProperty.Data, ',');

            // SingleChannel properties carry the channel number directly in request byte 1;
            // otherwise a nonzero ChannelOffset shifts the 16-bit field held in bytes 1 and 2.
            if (DeviceInfoProperty.ChannelsAware == "SingleChannel")
            {
                data[ChannelIndex] = (byte)channel;
            }
            else if (DeviceInfoProperty.ChannelOffset != 0)
            {
                // Example on a little-endian machine: bytes 1-2 = 0x10, 0x00, channel 2 and offset
                // 4 give 16 + 2 * 4 = 24, stored back as 0x18, 0x00; the ushort cast wraps sums
                // above 65535.
                var value = BitConverter.GetBytes((ushort)(BitConverter.ToUInt16(data, ChannelIndex) + (channel * DeviceInfoProperty.ChannelOffset)));
                data[1] = value[0];
                data[2] = value[1];
            }

            if (Value != null && DeviceInfoProperty.ByteIndex != null)
            {

                // Without a comma, ByteIndex names one request byte, which receives the value
                // converted to a byte; Convert.ToByte throws for values above 255.
                if (DeviceInfoProperty.ByteIndex.IndexOf(',') < 0)
                {
                    //// System.Byte - one byte size
                    var valueAsByte = Convert.ToByte(Value);
                    var index = BitUtils.ParseByte(this.DeviceInfoProperty.ByteIndex);
                    data[index] = valueAsByte;
                }
                else
                {

                    //// System.UInt16 and System.UInt32
                    var indexes = ArrayUtils.ConvertToByteArray(DeviceInfoProperty.ByteIndex, ',');

                    byte[] temp = null;
                    // Two indexes take the value as a 16-bit number and more indexes take it as
                    // 32-bit; bytes go to the listed indexes in BitConverter order, so 0x1234 with
                    // "4,5" puts 0x34 in byte 4 and 0x12 in byte 5 on little-endian.
                    if (indexes.Length == 2)
                    {
                        temp = BitConverter.GetBytes(Convert.ToUInt16(Value));
                    }
                    else if (indexes.Length > 2)
                    {
                        temp = BitConverter.GetBytes(Convert.ToInt32(Value));
                    }
                    for (int index = 0; index < indexes.Length; index++)
                    {
                        data[indexes[index]] = temp[index];
                    }
                }
            }

            Log.LogInfo("Writing value {0} to {1}", ArrayUtils.ConvertByteArrayToString(data), DeviceInfoProperty.Name);
            // The whole request array is sent, with the property's element count as the length.
            var writeCommand = 
                new WritePropertyCommand(deviceAccess, DeviceInfoProperty, 1, DeviceInfoProperty.Elements, data);

            TimeDrivenCommandQueue.Instance.Enqueue(writeCommand);
            writeCommand.WaitForExecution(5000);

            var readCommand = new ReadPropertyCommand(deviceAccess, DeviceInfoProperty, Mode.OneChannel, FixedChannel);
            TimeDrivenCommandQueue.Instance.Enqueue(readCommand);
            readCommand.WaitForExecution(5000);

            var values = readCommand.Value;

            // The read-back is used only to log the return code or its absence; its value is not
            // returned.
            if (values != null)
            {
                var response = ((System.Collections.IEnumerable)values).Cast<object>().ToArray();
                ProcessReturnCode(response);
            }
            else
            {
                Log.LogError("Failed to receive response after writing {0}", DeviceInfoProperty.Name);
            }

            return null;
        }
    }
}
