/*
 * Base class for online-operation event data; its fields are public and writable, and ToString
 * formats the device, operation type, load/unload type and bus connection info, with null fields
 * printed as empty text.
 */
namespace Cyteza.Ets.Sdk.Project
{
    using Cyteza.Ets.Common.Types;
    using System;

    public abstract class OnlineOperationEventArgs : EventArgs
    {
        public Device Device;
        public string BusConnectionInfo;
        public OnlineOperationType OperationType;
        public OnlineOperationLoadUnloadType LoadUnloadType;

        protected OnlineOperationEventArgs()
        {
        }

        public override string ToString()
        {
            return string.Format("Device: {0}, OpType: {1}, LoadUnloadType: {2}, Bus connection: {3}", new object[] { this.Device, this.OperationType, this.LoadUnloadType, this.BusConnectionInfo });
        }
    }
}
