/*
 * The typed failures of the remote configuration service. Each one is serializable with its
 * values, so that it crosses the service boundary as a fault's detail.
 */
using System;
using System.Runtime.Serialization;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    [Serializable]
    public class DeviceEditingLockedException : Exception
    {
        public DeviceEditingLockedException() : base("The device is locked for editing") { }
        protected DeviceEditingLockedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class H2PNotFoundException : Exception
    {
        public H2PNotFoundException(string h2p) : base("Product not found in the catalog: " + h2p) { H2P = h2p; }
        protected H2PNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { H2P = info.GetString(nameof(H2P)); }

        public string H2P { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(H2P), H2P);
        }
    }

    [Serializable]
    public class H2PNotFoundLocallyException : H2PNotFoundException
    {
        public H2PNotFoundLocallyException(string h2p) : base(h2p) { }
        protected H2PNotFoundLocallyException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override string Message => "Product not imported into the local catalog: " + H2P;
    }

    [Serializable]
    public class DeviceNotFoundException : Exception
    {
        public DeviceNotFoundException(string id) : base("Device not found: " + id) { Id = id; }
        protected DeviceNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { Id = info.GetString(nameof(Id)); }

        public string Id { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Id), Id);
        }
    }

    [Serializable]
    public class ParameterNotFoundException : Exception
    {
        public ParameterNotFoundException(string deviceId, string id) : base($"Parameter {id} not found on device {deviceId}")
        {
            DeviceId = deviceId;
            Id = id;
        }

        protected ParameterNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            DeviceId = info.GetString(nameof(DeviceId));
            Id = info.GetString(nameof(Id));
        }

        public string DeviceId { get; }
        public string Id { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(DeviceId), DeviceId);
            info.AddValue(nameof(Id), Id);
        }
    }

    [Serializable]
    public class ParameterNotSetException : ParameterNotFoundException
    {
        public ParameterNotSetException(string deviceId, string id, string current, string expected) : base(deviceId, id)
        {
            Current = current;
            Expected = expected;
        }

        protected ParameterNotSetException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Current = info.GetString(nameof(Current));
            Expected = info.GetString(nameof(Expected));
        }

        public string Current { get; }
        public string Expected { get; }

        public override string Message => $"Parameter {Id} of device {DeviceId} is {Current}, expected {Expected}";

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Current), Current);
            info.AddValue(nameof(Expected), Expected);
        }
    }

    [Serializable]
    public class DatapointNotFoundException : Exception
    {
        public DatapointNotFoundException(string deviceId, int index) : base($"Datapoint {index} not found on device {deviceId}")
        {
            DeviceId = deviceId;
            Index = index;
        }

        protected DatapointNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            DeviceId = info.GetString(nameof(DeviceId));
            Index = info.GetInt32(nameof(Index));
        }

        public string DeviceId { get; }
        public int Index { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(DeviceId), DeviceId);
            info.AddValue(nameof(Index), Index);
        }
    }

    [Serializable]
    public class EtsDownloadFailedException : Exception
    {
        public EtsDownloadFailedException(string id) : this(id, "Download of device " + id + " not started") { }
        public EtsDownloadFailedException(string id, string message) : base(message) { Id = id; }
        protected EtsDownloadFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { Id = info.GetString(nameof(Id)); }

        public string Id { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Id), Id);
        }
    }

    [Serializable]
    public class InvalidProjectException : Exception
    {
        public InvalidProjectException(string message) : base(message) { }
        protected InvalidProjectException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
