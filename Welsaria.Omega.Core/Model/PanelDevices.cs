/*
 * The devices of an electrical panel (switchboard): an extension module sits behind its master
 * actuator (it names the master's physical device and its place in the master's chain, from 1),
 * a Modbus device has an address on its bus. Loads and links answer the panel screens' calls.
 */
using Welsaria.Omega.Core.Design;

namespace Welsaria.Omega.Core.Model
{
    /// <summary>
    /// The physical device of an extension module: on its master's line, known by the master.
    /// </summary>
    public class ExtensionDevice : SModeDevice
    {
        /// <summary>
        /// The DeviceId of the master's physical device.
        /// </summary>
        public int MasterId { get; set; }

        /// <summary>
        /// The place of the module in its master's chain, from 1.
        /// </summary>
        public int Position { get; set; }
    }

    /// <summary>
    /// The physical device of a Modbus device: its address on the Modbus line.
    /// </summary>
    public class ModbusDevice : SModeDevice
    {
        public int Address { get; set; }
    }

    public partial class PowerDevice
    {
        /// <summary>
        /// The answers of PowerDesigner.IsConnectable under the names the panel screens use.
        /// </summary>
        public static class ConnectionStatus
        {
            public const ConnectabilityStatus Connectable = ConnectabilityStatus.Connectable;
        }

        /// <summary>
        /// A load is its own function.
        /// </summary>
        int IFunction.DeviceId => Id;
    }

    public partial class Link
    {
        /// <summary>
        /// Takes the link out of the installation with its group addresses.
        /// </summary>
        public void Delete() => LinkDesigner.DeleteLink(Domain, this);
    }

    public abstract partial class AbstractLinkMember
    {
        /// <summary>
        /// Takes the member out of its link.
        /// </summary>
        public void Delete()
        {
            var link = Function?.GetDevice()?.Installation?.GetLink(LinkId);
            if (link != null)
                LinkDesigner.DeleteMember(link, this);
        }
    }
}
