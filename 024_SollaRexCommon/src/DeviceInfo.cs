/*
 * Pairs a fixed device id with a state object, which starts empty, and a notification, which
 * starts null.
 */
using Newtonsoft.Json.Linq;

namespace SollaRex.Common
{
    public class DeviceInfo
    {
        public string DeviceId { get; }
        public JObject State { get; set; }
        public JObject Notification { get; set; }

        public DeviceInfo(string deviceId)
        {
            DeviceId = deviceId;
            State = new JObject();
        }
    }
}
