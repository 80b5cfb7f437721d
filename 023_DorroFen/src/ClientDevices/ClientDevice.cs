using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BOSCommon.Client.Actions;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace DorroFen.ClientDevices
{
    /// <summary>
    /// A client device (phone, tablet, PC) a user logs in from: added under the user by User.SetClientDevice,
    /// named after the device. It shows whether the device is online and from which address, and keeps the
    /// actions (sounds, texts, panels, programs) sent to it for a minute, until the client fetches them.
    /// </summary>
    [Serializable]
    public abstract class ClientDevice : NodeBase
    {
        [NonSerialized] private List<ActionAndTime> mClientActions = new List<ActionAndTime>();

        protected ClientDevice()
        {
        }

        protected ClientDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public string DeviceName => Host?.Name;

        /// <summary>The user name of the user the device belongs to.</summary>
        public string UserName => (Host?.Parent?.NodeObject as User)?.Username;

        [NodeValue(DisplayName = "Online", Description = "Device is connected.", ReadOnly = true)]
        public bool Online { get; private set; }

        [NodeValue(DisplayName = "IP Address", Description = "Address the device connected from.", ReadOnly = true)]
        public string IP { get; private set; }

        public void SetOnline(bool online, string ip)
        {
            Online = online;
            IP = ip;
            Host?.PropertyChanged(nameof(Online), Online);
            Host?.PropertyChanged(nameof(IP), IP);
        }

        protected void SetClientAction(object action)
        {
            lock (mClientActions)
            {
                mClientActions.RemoveAll(at => at.Time < DateTime.Now.AddMinutes(-1));
                mClientActions.Add(new ActionAndTime(action, DateTime.Now));
            }
        }

        /// <summary>The actions sent to this device after the client's last check.</summary>
        public List<ActionAndTime> GetClientActions(DateTime lastCheckTime)
        {
            lock (mClientActions) return mClientActions.Where(at => at.Time > lastCheckTime).ToList();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context) => mClientActions = new List<ActionAndTime>();
    }
}
