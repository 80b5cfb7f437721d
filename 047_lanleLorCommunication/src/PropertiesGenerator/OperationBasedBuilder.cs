/*
 * Collects operations through a fluent chain and packages them as one named CompositeOperation.
 * Each chaining call creates one operation, usually with a DeviceInfoProperty built from the
 * object and property ids. It appends that operation to an internal list and returns the builder
 * itself. BuildOperation then stamps the given name on every queued operation, wraps the list and
 * empties the builder for the next chain. Build is not supported, so results come only through
 * BuildOperation.
 */
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Communication.Operations;
using lanleLor.Utils;
using lanleLor.Base.Interfaces.Communication;
using Cyteza.Bus.Common;

namespace lanleLor.Communication.PropertiesGenerator {

	public class OperationBasedBuilder : IBuilder, IChainable {
	    /// <summary>
	    /// Pending operations in call order. Emptied by BuildOperation.
	    /// </summary>
	    private readonly List<IOperation> _result = new List<IOperation>();

		public IChainable WriteProperty(byte propertyNumber, byte objectId, byte[] value, PropertyDataType type, int startIndex = 1) {
			// Marks the property write-only with priority 1. Data keeps a string copy of the
			// value, and the raw bytes go in as the request value. No DeviceInfo is attached.
			var operation = new WriteOnlyOperation(new OperationRequest(new DeviceInfoProperty{ObjectId = objectId, PropertyId = propertyNumber,  EibPropertyDataType = type.ToString(), WriteOnlySpecified = true, WriteOnly = true, Priority = 1, Data = ArrayUtils.ConvertByteArrayToString(value), Index = startIndex}, value), null);
			_result.Add(operation);
			return this;
		}

		public IChainable ReadProperty(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, int startIndex = 1) {
			// Reads are flagged NoChannels. Without a result handler, the read value reaches
			// callers only through the operation results.
			var operation = new DirectReadOperation(new OperationRequest(new DeviceInfoProperty{ObjectId = objectId, PropertyId = propertyNumber, EibPropertyDataType = type.ToString(), ChannelsAware = "NoChannels", Elements = numberOfElements, Priority = 1, Index = startIndex}), null, null);
			_result.Add(operation);
			return this;
		}

        public IChainable ReadProperty(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, System.Action<byte[]> resultHandler, int startIndex = 1) {
			var operation = new DirectReadOperation(new OperationRequest(new DeviceInfoProperty { ObjectId = objectId, PropertyId = propertyNumber, EibPropertyDataType = type.ToString(), ChannelsAware = "NoChannels", Elements = numberOfElements, Priority = 1, Index = startIndex }), null, resultHandler);
			_result.Add(operation);
			return this;
		}

        /// <summary>
        /// Memory-read operations are created with a null property, so BuildOperation can set only
        /// their user-friendly name.
        /// </summary>
        public IChainable ReadMemory(uint startAddress, int count, System.Action<byte[]> resultHandler)
        {
            var operation = new ReadMemoryOperation(startAddress, count, resultHandler);
            _result.Add(operation);
            return this;
        }

        public IChainable ReadMemoryExtended(uint startAddress, int count, System.Action<byte[]> resultHandler)
        {
            var operation = new ReadMemoryExtendedOperation(startAddress, count, resultHandler);
            _result.Add(operation);
            return this;
        }

        public IChainable InvokeFunctionProperty(byte propertyNumber, byte objectId, IEnumerable<byte> data, System.Action<byte[]> resultHandler, int sleepTimeAfterExecution)
        {
            var operation = new InvokeFunctionPropertyOperation(objectId, propertyNumber, data, resultHandler, sleepTimeAfterExecution);
            _result.Add(operation);
            return this;
        }

        /// <summary>
        /// By default this polls up to 3 times with 100 between attempts. endPoolingCondition
        /// decides which read value ends the polling.
        /// </summary>
        public IChainable Pooling(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, int startIndex, System.Func<byte[], bool> endPoolingCondition, int maxNumberOfPoolings = 3, int delayBetwenPoolings = 100)
		{
			var operation = new DirectReadWithPoolingOperation(new OperationRequest(new DeviceInfoProperty {
					ObjectId = objectId, PropertyId = propertyNumber, EibPropertyDataType = type.ToString(), ChannelsAware = "NoChannels", Elements = numberOfElements, Priority = 1, Index = startIndex
				}), null, endPoolingCondition, maxNumberOfPoolings, delayBetwenPoolings);
			_result.Add(operation);
			return this;
		}

		public IChainable Sleep(int miliseconds) {
			_result.Add(new SleepOperation(miliseconds));
			return this;
		}

		public DeviceInfoProperty Build(string name, ExecutionMode executionMode) {
			throw new System.NotSupportedException("This operation is not supported by OperationBasedBuilder");
		}

		/// <summary>
		/// Every queued operation is renamed before the composite is created. The list is cleared
		/// only afterwards, so the next chain starts empty.
		/// </summary>
		public IOperation BuildOperation(string name, System.Func<byte[], bool> readVerification = null, System.Action<byte[]> resultHandler = null) {
			foreach (var operation in _result) {
				// Renaming the property also changes the alias that an
				// InvokeFunctionPropertyOperation passes to its command, because it reads
				// DeviceInfoProperty.Name when it executes.
				if (operation.DeviceInfoProperty != null) {
					operation.DeviceInfoProperty.Name = name;
				}

				operation.UserFriendlyName = name;
			}

            var composite = new CompositeOperation(_result, name, readVerification, resultHandler);
			_result.Clear();
			return composite;
		}
	}
}
