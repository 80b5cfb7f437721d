/*
 * Holds an optional integer value; its name defaults to the runtime class name.
 */
namespace JaldeMex.Omega.Zigbee.Devices
{
    public abstract class DeviceAttributeBase
    {
        public int? Value { get; set; }

        public virtual string GetName()
        {
            return GetType().Name;
        }
    }
}
