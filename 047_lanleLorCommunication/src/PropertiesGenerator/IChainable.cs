/*
 * Fluent builder for a sequence of device steps. Each step method returns the builder, so writes,
 * reads, memory reads, function calls, polling and sleeps can be chained in order. Build closes
 * the chain as a named property with an execution mode. BuildOperation closes it as a named
 * operation.
 */
using Cyteza.Bus.Common;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using System;
using System.Collections.Generic;

namespace lanleLor.Communication.PropertiesGenerator
{
    public interface IChainable
    {
        // 039 writes and reads without a data type: a write counts one element per byte (Byte, which
        // ValueLengthCalculator knows), a read asks for unsigned chars.
        IChainable WriteProperty(byte propertyNumber, byte objectId, byte[] value, PropertyDataType type = PropertyDataType.Byte, int startIndex = 1);
        IChainable ReadProperty(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type = PropertyDataType.UnsignedChar, int startIndex = 1);
        /// <summary>
        /// Same as the overload above, but the data type must be given and the bytes read are
        /// handed to resultHandler.
        /// </summary>
        IChainable ReadProperty(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, Action<byte[]> resultHandler, int startIndex = 1);
        IChainable ReadMemory(uint startAddress, int count, Action<byte[]> resultHandler);
        IChainable ReadMemoryExtended(uint startAddress, int count, Action<byte[]> resultHandler);
        IChainable InvokeFunctionProperty(byte propertyNumber, byte objectId, IEnumerable<byte> data, Action<byte[]> resultHandler = null, int sleepTimeAfterExecution = 0);
        /// <summary>
        /// endPoolingCondition receives the bytes read. By default there are at most 3 pollings,
        /// with a delay of 100 between them.
        /// </summary>
        IChainable Pooling(byte propertyNumber, byte objectId, byte numberOfElements, PropertyDataType type, int startIndex, Func<byte[], bool> endPoolingCondition, int maxNumberOfPoolings = 3, int delayBetwenPoolings = 100);
        IChainable Sleep(int miliseconds);
        DeviceInfoProperty Build(string name, ExecutionMode executionMode);
        /// <summary>
        /// Unlike Build, it takes no execution mode and can attach an optional check of the bytes
        /// read and a result handler.
        /// </summary>
        IOperation BuildOperation(string name, Func<byte[], bool> readVerification = null, Action<byte[]> resultHandler = null);
    }
}
