/*
 * Checks of bus addresses typed by the user, and the device services the diagnostics use: ping a
 * device and read its mask (device descriptor), its serial number and its programming mode, and
 * switch its programming mode. An individual address is area.line.device with area and line 0..15
 * and device 0..255 (for example 1.1.255); a line address is area.line (for example 1.1).
 * The calls that name the engineering program's network run once that program is available; they
 * reach the device through the selected bus interface.
 */
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Falcon;
using Cyteza.Falcon.Sdk;
using Cyteza.Falcon.Sdk.DeviceManagement;
using JaldeMex.Omega.Infrastructure;
using Welsaria.Omega.Core.Configuration.Ets;

namespace JaldeMex.Omega.Services.Standalone.Helper
{
    public interface ICytezaHelper
    {
        bool IsValidIndividualAddress(string individualAddress);

        bool IsValidLineAddress(string lineAddress);

        /// <summary>
        /// The mask of the device answering at the address, 0 when none answers.
        /// </summary>
        Task<ushort> PingAndGetMaskAsync(string individualAddress, IEtsRuntimeNetwork network);

        Task<byte[]> GetSerialNumber(string individualAddress, IEtsRuntimeNetwork network);

        Task<ProgrammingMode> GetProgrammingMode(string individualAddress, ushort mask, IEtsRuntimeNetwork network);

        /// <summary>
        /// Switches the programming mode and returns the mode byte written; a caller that toggles
        /// repeatedly passes the last result back (-1: read it from the device first).
        /// </summary>
        Task<int> SetProgrammingMode(string individualAddress, ProgrammingMode mode, ushort mask, IEtsRuntimeNetwork network, int currentValue = -1);

        Task<ProgrammingMode> GetFalconProgrammingModeAsync(CytezaDevice device);

        Task<byte[]> GetFalconSerialNumberAsync(CytezaDevice device);
    }

    public class CytezaHelper : ICytezaHelper
    {
        private const int DeviceObject = (int)ObjectType.Device;
        private const int SerialNumberProperty = (int)PropertyIdentifier.SerialNumber;
        private const int ProgrammingModeProperty = (int)PropertyIdentifier.ProgrammingMode;
        private const int PingTimeout = 1000;

        public bool IsValidIndividualAddress(string individualAddress) =>
            IndividualAddress.TryParse(individualAddress, out _);

        public bool IsValidLineAddress(string lineAddress) =>
            IndividualAddress.TryParse(lineAddress + ".0", out _);

        public async Task<ushort> PingAndGetMaskAsync(string individualAddress, IEtsRuntimeNetwork network)
        {
            using (var bus = ConnectSelectedInterface())
            {
                var cytezaNetwork = await bus.GetNetworkAsync();
                using (var source = new CancellationTokenSource(PingTimeout))
                {
                    if (!await cytezaNetwork.PingIndividualAddressAsync(individualAddress, source.Token))
                        return 0;
                }
                var device = await bus.OpenConnectionlessAsync(individualAddress);
                return device.DeviceDescriptor0;
            }
        }

        public async Task<byte[]> GetSerialNumber(string individualAddress, IEtsRuntimeNetwork network)
        {
            using (var bus = ConnectSelectedInterface())
            {
                return await GetFalconSerialNumberAsync(await bus.OpenConnectionlessAsync(individualAddress));
            }
        }

        public async Task<ProgrammingMode> GetProgrammingMode(string individualAddress, ushort mask, IEtsRuntimeNetwork network)
        {
            using (var bus = ConnectSelectedInterface())
            {
                return await GetFalconProgrammingModeAsync(await bus.OpenConnectionAsync(individualAddress));
            }
        }

        public async Task<int> SetProgrammingMode(string individualAddress, ProgrammingMode mode, ushort mask, IEtsRuntimeNetwork network, int currentValue = -1)
        {
            using (var bus = ConnectSelectedInterface())
            {
                var device = await bus.OpenConnectionAsync(individualAddress);
                if (currentValue < 0)
                    currentValue = (await device.ReadPropertyValueAsync(DeviceObject, ProgrammingModeProperty, 1, 1, 1))[0];

                // Bit 0 of the mode byte is the programming mode; the other bits stay as they are.
                int value = mode == ProgrammingMode.On ? currentValue | 1 : currentValue & ~1;
                await device.WritePropertyValueAsync(DeviceObject, ProgrammingModeProperty, 1, 1, new[] { (byte)value }, false);
                return value;
            }
        }

        public async Task<ProgrammingMode> GetFalconProgrammingModeAsync(CytezaDevice device)
        {
            byte[] value = await device.ReadPropertyValueAsync(DeviceObject, ProgrammingModeProperty, 1, 1, 1);
            return (value[value.Length - 1] & 1) == 1 ? ProgrammingMode.On : ProgrammingMode.Off;
        }

        public Task<byte[]> GetFalconSerialNumberAsync(CytezaDevice device) =>
            device.ReadPropertyValueAsync(DeviceObject, SerialNumberProperty, 1, 1, 6);

        private static CytezaBus ConnectSelectedInterface()
        {
            var bus = (DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper).GetBusFromInterface();
            bus.Connect();
            return bus;
        }
    }
}
