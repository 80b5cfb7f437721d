using System;
using System.Collections.Generic;

namespace lanleLor.Communication.PropertiesGenerator
{
    /// <summary>
    /// The short forms of InvokeFunctionProperty that 033 and 038 call: no result handler, no sleep after execution.
    /// </summary>
    public static class ChainableDefaults
    {
        public static IChainable InvokeFunctionProperty(this IChainable chain, byte propertyNumber, byte objectId, IEnumerable<byte> data, Action<byte[]> resultHandler = null)
        {
            return chain.InvokeFunctionProperty(propertyNumber, objectId, data, resultHandler, 0);
        }
    }
}
