/*
 * Shared parsing for the IPR/S and IPS/S families. Network settings come from index 3 and bus
 * state from index 11. BaseT and programming mode come from the first line that holds their key.
 * Firmware and the IP assignment method come from the device object instead of the reply text.
 */
namespace lanleLor.Ip.RawData
{
	using System.ComponentModel;
	using System.Linq;
	using Devices;
	using Utils;
	using static System.Environment;

	public abstract class IpxsRawData : RawDataBase
	{
		protected IpxsRawData(string rawData, IIPDevice device) : base(rawData)
		{
			var lines = rawData.Split(new[] {NewLine, "\n"}, System.StringSplitOptions.None);

			IpAddressSettings = ParseNetworkParameters(lines[3]);

			// With a null device, Firmware and IpAddressAssignmentMethod stay null.
			if (device != null)
			{
				Firmware = "Firmware = " + device.FirmwareVersion;
				IpAddressAssignmentMethod = ParseIpAddressAssignmentMethod(device);
			}

			BaseT = ParseBaseT(lines.First(l => l.Contains("BaseT")));

			ProgrammingMode = ParseProgrammingMode(lines.First(l => l.Contains("ProgMode")));

			// The bus-state line is turned into an enum value, and the text shown is that value's
			// Description attribute.
			BusState = @"Bus state = " + new BusStateParser()
			                                    .ParseFromLine(lines[11])
			                                    .ExtractAttributeFromEnumValue<DescriptionAttribute>()
			                                    .Description;
		}
	}
}
