using BOSCommon.Drivers.Common;
using BOSCommon.Drivers.Discovery;
using BOSCommon.Log.Common;
using System.Runtime.Serialization;

namespace BOSCommon.Node.Common
{
    /// <summary>
    /// A node that drives a device: its driver starts when the node starts and stops when it stops. A device
    /// that can be found on the network hands its discovery driver to InitDiscovery; DiscoverAsync runs it,
    /// and the result the user picks comes back through DiscoveryComplete.
    /// </summary>
    [Serializable]
    public abstract class NodeBaseDevice : NodeBase
    {
        [NonSerialized] private DiscoveryDriver mDiscoveryDriver;

        protected NodeBaseDevice()
        {
        }

        protected NodeBaseDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public virtual IDriver Driver => null;

        public DiscoveryDriver DiscoveryDriver => mDiscoveryDriver;

        protected void InitDiscovery(DiscoveryDriver discoveryDriver)
        {
            mDiscoveryDriver = discoveryDriver;
        }

        /// <summary>Runs the device's discovery and returns what it found (empty without a discovery driver).</summary>
        public async Task<List<DiscoveryData>> DiscoverAsync()
        {
            return mDiscoveryDriver == null ? new List<DiscoveryData>() : await mDiscoveryDriver.DiscoverAsync();
        }

        /// <summary>Takes over the connection data of a discovered device.</summary>
        public virtual void DiscoveryComplete(DiscoveryData data)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();
            var driver = Driver;
            if (driver == null) return;
            Task.Run(driver.StartAsync).ContinueWith(t =>
                Host?.Message(MessageType.Error, "Driver start failed: " + t.Exception?.GetBaseException().Message),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        protected override void OnStop()
        {
            Driver?.StopAsync().Wait(TimeSpan.FromSeconds(10));
            base.OnStop();
        }
    }
}
