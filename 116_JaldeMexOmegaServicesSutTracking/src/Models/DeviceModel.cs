/*
 * Holds one device's reference, manufacturer and state; the tracking service copies the state into
 * the JSON record as its enum name.
 */
namespace JaldeMex.Omega.Services.SutTracking.Models
{
    public class DeviceModel : ITrackingModel
    {
        public string DeviceReference { get; set; }
        public string DeviceManufacturer { get; set; }
        public DeviceState DeviceStatus { get; set; }

        public enum DeviceState
        {
            Configured,
            NotConfigured,
            Connected,
            NotConnected
        }
    }
}
