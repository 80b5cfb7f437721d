/*
 * Shared base for operations that reach a property indirectly. A request byte array built from the
 * property's Data is written to the device, and the answer is read back from the same property.
 * The first response item is a return code, which is only logged. The response is then mapped onto
 * every property that shares the request's Index, ObjectId and Data, and each of those picks its
 * own bytes through ByteIndex and Mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.Base.Logger;
using lanleLor.CommunicationModel;
using lanleLor.Utils;

namespace lanleLor.Communication.Operations
{
    public abstract class IndirectOperationBase : Operation
    {
        /// <summary>
        /// Shift per byte position when several response bytes are combined little-endian into one
        /// value.
        /// </summary>
        protected const int OneByteShift = 8;
        /// <summary>
        /// Read addresses channel 0 for both its write and its read-back; the wanted channel
        /// travels inside the request bytes at ChannelIndex.
        /// </summary>
        protected const int FixedChannel = 0;
        protected const int RetCodeIndex = 0;
        protected const int ChannelIndex = 1;

        protected static readonly Logger Log = Logger.GetLogger();

        protected IndirectOperationBase(IOperationRequest operationRequest, DeviceInfo deviceInfo)
            : base(deviceInfo, operationRequest.DeviceInfoProperty, operationRequest.Value)
        {
        }

        /// <summary>
        /// Returns null when the property is neither refreshed nor read on connection init, or when
        /// no response arrives, and an empty list when any step throws; callers must handle both
        /// cases.
        /// </summary>
        protected IEnumerable<OperationResult> Read(byte channel, IDeviceAccess deviceAccess)
        {
            try
            {
                if (!DeviceInfoProperty.Refresh && !DeviceInfoProperty.ReadOnConnectionInit)
                {
                    return null;
                }

                //// Step 1. Indicate the read offset for read command
                var bytesToWrite = ArrayUtils.ConvertToByteArray(DeviceInfoProperty.Data, ',');

                // The second request byte is overwritten with the target channel, so Data needs at
                // least two entries; with fewer, the exception is caught and an empty list is
                // returned.
                bytesToWrite[ChannelIndex] = channel;
                var writeCommand = new WritePropertyCommand(deviceAccess, DeviceInfoProperty, FixedChannel, bytesToWrite.Length, bytesToWrite);

                TimeDrivenCommandQueue.Instance.Enqueue(writeCommand);
                writeCommand.WaitForExecution(5000);

                //// Step 2. Send read offset
                var readCommand = new ReadPropertyCommand(deviceAccess, DeviceInfoProperty, Mode.OneChannel, FixedChannel);
                TimeDrivenCommandQueue.Instance.Enqueue(readCommand);
                readCommand.WaitForExecution(5000);

                var values = readCommand.Value;
                if (values == null)
                {
                    Log.LogError("Error during receiving response. Property: {0}", DeviceInfoProperty.Name);
                    return null;
                }

                var response = ((System.Collections.IEnumerable)values).Cast<object>().ToArray();

                // A failing return code is only logged; values are still extracted and returned.
                ProcessReturnCode<object>(response);

                // One request serves every property with the same Index, ObjectId and Data, so all
                // of them are filled from this single response with no further device traffic.
                return DeviceInfo.Properties
                    .Where(p => p.Index == DeviceInfoProperty.Index
                                && p.ObjectId == DeviceInfoProperty.ObjectId
                                && p.Data == DeviceInfoProperty.Data)
                    .Select(deviceInfoProperty =>
                            new OperationResult(deviceInfoProperty,
                                channel,
                                ExtractPropetyValue(response, deviceInfoProperty),
                                readCommand.Result))
                    .ToList();
            }
            catch (Exception ex)
            {
                Log.LogError(ex, "IndirectOperationBase: Error: {0}", ex.Message);
                return Enumerable.Empty<OperationResult>();
            }
        }

        protected void ProcessReturnCode<T>(T[] response)
        {
            // The first response item is taken as the device's return code and converted to the
            // ReturnCode enum.
            var retCode = (ReturnCode)Convert.ToInt32(response[RetCodeIndex]);
            var errorMessage =
                $"Command result when processing property: {DeviceInfoProperty.Name}, {GetType().Name}: {retCode}.";

            if (retCode == ReturnCode.CommandSuccessfullyExecuted)
            {
                Log.LogDebug(null, errorMessage);
            }
            else
            {
                Log.LogError(errorMessage);
            }
        }

        protected static object ExtractPropetyValue(object[] data, DeviceInfoProperty deviceInfoProperty)
        {
            // An empty ByteIndex, or "none" in any letter case, returns the whole response array
            // as the value.
            if (string.IsNullOrWhiteSpace(deviceInfoProperty.ByteIndex) ||
                string.CompareOrdinal(deviceInfoProperty.ByteIndex.ToLower(), "none") == 0)
            {
                return data;
            }

            if (deviceInfoProperty.ByteIndex.Contains(","))
            {
                // Comma-separated indexes combine bytes little-endian: ByteIndex "2,3" with
                // data[2] = 0x34 and data[3] = 0x12 gives 0x34 + (0x12 << 8) = 0x1234.
                return ArrayUtils.ConvertToByteArray(deviceInfoProperty.ByteIndex, ',')
                    .Select((t, indexIterator) => Convert.ToInt32(data[t]) << OneByteShift * indexIterator).Sum();
            }

            // if index is a single byte
            var index = Convert.ToInt32(deviceInfoProperty.ByteIndex);
            int result;
            // With a mask, the byte is ANDed with the mask and then shifted right by the amount
            // BitUtils derives from that mask; mask 0xF0 on byte 0xAB keeps 0xA0 before the shift.
            if (deviceInfoProperty.Mask != null)
            {
                var mask = BitUtils.ParseByte(deviceInfoProperty.Mask);
                result = (Convert.ToInt32(data[index]) & mask) >> BitUtils.DetermineShiftFromMask(mask);
            }
            else
            {
                result = Convert.ToInt32(data[index]);
            }

            return result;
        }
    }
}
