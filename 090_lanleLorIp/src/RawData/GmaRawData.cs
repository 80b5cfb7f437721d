/*
 * Reformats a GM/A discovery reply into labelled "Name = value" lines. The base constructor runs
 * first and fills the serial number and the physical address. This constructor then takes the
 * device type from index 1 and reads each other field from the first line that contains its key.
 * ToString emits the fields in a fixed order, one per line.
 */
namespace lanleLor.Ip.RawData
{
	using System;
	using System.Linq;
	using System.Text;
	using static System.Environment;

	public class GmaRawData : RawDataBase
	{
		public string ECUAppState { get; private set; }

		public GmaRawData(string input, IIPDevice device) : base(input)
		{
			var lines = input.Split(new[] {NewLine, "\n"}, StringSplitOptions.None);

			DeviceType = lines[1].Trim();
			DeviceName = FormatLine(lines, "DeviceName");
			IpAddress = FormatLine(lines, "IpAddr", "IP address");
			Subnet = FormatLine(lines, "Subnet");
			Gateway = FormatLine(lines, "Gateway");
			SerialNumber = FormatLine(lines, "SerNum");
			MacAddress = FormatLine(lines, "MacAddr");
			Firmware = FormatLine(lines, "Firmware");
			// This key uses a colon rather than "=", so FormatLine doesn't fit. First throws if no
			// line contains the key.
			BuildNumber = lines.First(l => l.Contains("Buildnumber")).Replace("Buildnumber:", "Build number = ").Trim();
			ECUAppState = FormatLine(lines, "ECUAppState");
		}


		/// <summary>
		/// Called from the base constructor before this class's constructor body runs, so it uses
		/// only its argument. It shows the value as written, minus "PA ", instead of parsing hex.
		/// </summary>
		protected override string ParsePhysicalAddress(string physicalAddressLine) =>
			string.Format("Physical address = {0}", physicalAddressLine.Replace("PA ", string.Empty).Trim());

		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.AppendLine(DeviceType);
			builder.AppendLine(DeviceName);
			builder.AppendLine(IpAddress);
			builder.AppendLine(Subnet);
			builder.AppendLine(Gateway);
			builder.AppendLine(SerialNumber);
			builder.AppendLine(MacAddress);
			builder.AppendLine(Firmware);
			builder.AppendLine(BuildNumber);
			builder.AppendLine(PhysicalAddress);
			builder.AppendLine(ECUAppState);
			return builder.ToString();
		}
	}
}
