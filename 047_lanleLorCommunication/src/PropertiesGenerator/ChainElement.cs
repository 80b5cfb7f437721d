/*
 * Builds one DeviceInfoProperty step by step through chained write and read calls. Each step is
 * checked against the allowed ChainState transitions via NextState before the property is touched.
 * The property lives in one lazily created field, so every step of a chain edits the same
 * instance. Build then names it, sets its refresh flags, hands it out, clears the field and resets
 * the state to None for the next chain. Overloads that need result handlers, memory access,
 * function calls or polling throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Utils;
using Cyteza.Bus.Common;

namespace lanleLor.Communication.PropertiesGenerator
{
    class ChainElement : IChainable
    {
        #region Fields

        /// <summary>
        /// Priority assigned to every property this builder produces.
        /// </summary>
        private const int DefaultPriority = 1;

        /// <summary>
        /// Property being assembled by the current chain; it is null after Build until
        /// PropertyInProcess recreates it.
        /// </summary>
        private DeviceInfoProperty _propertyInProcess;

        #endregion

        #region Constructors
        ///<summary>
        /// Initializes a new instance of the <see cref="ChainElement"/> class.
        ///</summary>
        public ChainElement()
        {
            // Chains start from None, so the first step must be one that is allowed after None.
            ChainState = ChainState.None;
        }

        #endregion Constructors

        #region Public Methods and Operators

        public IChainable WriteProperty(byte propertyNumber, byte objectId, byte[] value, PropertyDataType type, int startIndex = 1)
        {
            // The transition is checked first; if Write is not allowed next,
            // InvalidChainStateException leaves the property unchanged.
            ChainState = ChainState.NextState(ChainState.Write);
            // Initialize sets Index to 1, and startIndex then replaces it.
            Initialize(PropertyInProcess, propertyNumber, objectId, type);
            PropertyInProcess.Index = startIndex;

            // The element count is the byte length of value cast to byte, so 256 bytes would wrap
            // to 0.
            PropertyInProcess.Elements = (byte) value.Length;
            PropertyInProcess.WriteOnlySpecified = true;
            PropertyInProcess.WriteOnly = true;
            PropertyInProcess.Priority = DefaultPriority;
            // The written bytes are kept as Data text produced by
            // ArrayUtils.ConvertByteArrayToString.
            PropertyInProcess.Data = ArrayUtils.ConvertByteArrayToString(value);

            return this;
        }

        public IChainable ReadProperty(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, int startIndex = 1)
        {
            // The target state depends on the current one: after Write comes WriteThenRead, after
            // WriteThenRead or WriteThenReadMultiple comes WriteThenReadMultiple, and from any
            // other state a plain Read is requested.
            ChainState chainStateToReach;
            if (ChainState == ChainState.Write)
            {
                chainStateToReach = ChainState.WriteThenRead;
            }
            else if (ChainState == ChainState.WriteThenRead)
            {
                chainStateToReach = ChainState.WriteThenReadMultiple;
            }
            else if (ChainState == ChainState.WriteThenReadMultiple)
            {
                chainStateToReach = ChainState.WriteThenReadMultiple;
            }
            else
            {
                chainStateToReach = ChainState.Read;
            }

            ChainState = ChainState.NextState(chainStateToReach);
            // Only a plain read fills the property in process with the read's identifiers, element
            // count and start index.
            if (ChainState == ChainState.Read)
            {
                Initialize(PropertyInProcess, propertyNumber, objectId, type);
                PropertyInProcess.Index = startIndex;
                PropertyInProcess.ChannelsAware = "NoChannels";
                PropertyInProcess.Elements = numberOfElements;
                PropertyInProcess.Priority = DefaultPriority;
            }
            else if (ChainState == ChainState.WriteThenRead || ChainState == ChainState.WriteThenReadMultiple)
            {
                DeviceInfoProperty readDeviceInfoProperty = new DeviceInfoProperty
                {
                    PropertyId = propertyNumber,
                    ObjectId = objectId,
                    Elements = numberOfElements,
                    ChannelsAware = "NoChannels",
                    EibPropertyDataType = type.ToString(),
                    Priority = DefaultPriority,
                    Index = startIndex
                };

                PropertyInProcess.ChannelsAware = "NoChannels";
            }
            return this;
        }

        /// <summary>
        /// This overload and the memory, function-property, polling and BuildOperation methods that
        /// follow throw NotSupportedException.
        /// </summary>
        public IChainable ReadProperty(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, Action<byte[]> resultHandler, int startIndex = 1)
        {
            throw new NotSupportedException();
        }

        public IChainable ReadMemory(uint startAddress, int count, Action<byte[]> resultHandler)
        {
            throw new NotSupportedException();
        }

        public IChainable ReadMemoryExtended(uint startAddress, int count, Action<byte[]> resultHandler)
        {
            throw new NotSupportedException();
        }

        public IChainable InvokeFunctionProperty(byte propertyNumber, byte objectId, IEnumerable<byte> data, Action<byte[]> resultHandler, int sleepTimeAfterExecution)
        {
            throw new NotSupportedException();
        }

        public IChainable Pooling(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, int startIndex, Func<byte[], bool> endPoolingCondition, int maxNumberOfPoolings = 3, int delayBetwenPoolings = 100)
        {
            throw new NotSupportedException("Pooling is not supported for this builder.");
        }

        public IChainable Sleep(int miliseconds)
        {
            // Blocks the calling thread for the given time before the chain continues.
            System.Threading.Thread.Sleep(miliseconds);
            return this;
        }

        public DeviceInfoProperty Build(string name, ExecutionMode executionMode)
        {
            // Final must be allowed from the current state; otherwise the exception leaves the
            // property in process for this chain.
            ChainState = ChainState.NextState(ChainState.Final);
            var result = PropertyInProcess;
            // Clearing the field makes the next chain start with a new instance, so later calls do
            // not edit the returned property.
            _propertyInProcess = null;

            result.Name = name;
            result.PropertyName = name;

            // Execution modes other than these two leave ReadOnConnectionInit and Refresh as they
            // already were on the property.
            if (executionMode == ExecutionMode.AllwaysOnConnectionInit)
            {
                result.ReadOnConnectionInit = true;
                result.Refresh = false;
            }
            else if (executionMode == ExecutionMode.AllwaysRefreshOnTimer)
            {
                result.ReadOnConnectionInit = false;
                result.Refresh = true;
            }

            // Resetting to None lets the same builder start another chain.
            ChainState = ChainState.None;

            return result;
        }

        public IOperation BuildOperation(string name, Func<byte[], bool> readVerification, Action<byte[]> resultHandler)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods and Operators

        #region Methods

        ///<summary>
        /// Gets or sets PropertyInProcess.
        ///</summary>
        protected internal DeviceInfoProperty PropertyInProcess
        {
            // Creates the property on first access after construction or after Build has cleared
            // it.
            get { return _propertyInProcess ?? (_propertyInProcess = new DeviceInfoProperty()); }
            set { _propertyInProcess = value; }
        }

        protected internal ChainState ChainState { get; private set; }

        /// <summary>
        /// Sets the identifying fields and resets Index to 1, ChannelsAware to NoChannels and
        /// priority to the default; callers set Index afterwards.
        /// </summary>
        private void Initialize(DeviceInfoProperty property, byte propertyNumber, byte objectId, PropertyDataType type)
        {
            property.PropertyId = propertyNumber;
            property.ObjectId = objectId;
            property.Index = 1;
            property.EibPropertyDataType = type.ToString();
            property.ChannelsAware = "NoChannels";
            property.Priority = DefaultPriority;
        }
        #endregion Methods
    }
}
