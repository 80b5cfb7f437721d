/*
 * Performs one indirect read for the requested channel by delegating to the base Read. It
 * therefore returns null, an empty list or the mapped results exactly as Read does.
 */
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Operations
{
    public class IndirectReadOperation : IndirectOperationBase
    {
        public IndirectReadOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo)
            : base(operationRequest, deviceInfo)
        {
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRate)
        {
            return this.Read((byte)channel, deviceAccess);
          
        }
    }
}
