/*
 * Reformats an IG/S discovery reply into labelled lines. Most fields come from the first line that
 * contains their key, through FormatLine. The device type and LsmData are taken by position, from
 * indices 1 and 3. ToString lists every field, the base-parsed physical address included, in a
 * fixed order.
 */
namespace lanleLor.Ip.RawData
{
	using System;
	using System.Text;
	using static System.Environment;

	public class IgsRawData : RawDataBase
	{
		public string State { get; }
		public string LsmData { get; }
		public string EcuDevType { get; }
		public string ProjectId { get; }
		public string Routing { get; }
		public string Build { get; }
		public string BuildDate { get; }

		public IgsRawData(string input) : base(input)
		{
			var lines = input.Split(new[] { NewLine, "\n" }, StringSplitOptions.None);

			DeviceType = lines[1].Trim();
			// The match is by substring, so this takes whichever comes first of a "State" line or
			// the "BusState" line.
			State = FormatLine(lines, "State");
			// Each "=" gets spaces around it, e.g. "a=b" becomes "a = b".
			LsmData = lines[3].Replace("=", " = ").Trim();
			IpAddress = FormatLine(lines, "IpAddr", "IP address");
			Subnet = FormatLine(lines, "Subnet");
			Gateway = FormatLine(lines, "Gateway");
			SerialNumber = FormatLine(lines, "SerNum");
			MacAddress = FormatLine(lines, "MacAddr");
			BaseT = FormatLine(lines, "BaseT");
			BusState = FormatLine(lines, "BusState");
			EcuDevType = FormatLine(lines, "ECU DevType");
			ProjectId = FormatLine(lines, "Project ID");
			Routing = FormatLine(lines, "Routing");
			// "Builddate" also contains "Build", so this depends on the Build line coming before
			// the Builddate line.
			Build = FormatLine(lines, "Build");
			BuildDate = FormatLine(lines, "Builddate", "Build date");
		}

		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.AppendLine(DeviceType);
			builder.AppendLine(State);
			builder.AppendLine(LsmData);
			builder.AppendLine(IpAddress);
			builder.AppendLine(Subnet);
			builder.AppendLine(Gateway);
			builder.AppendLine(SerialNumber);
			builder.AppendLine(MacAddress);
			builder.AppendLine(BaseT);
			builder.AppendLine(PhysicalAddress);
			builder.AppendLine(BusState);
			builder.AppendLine(EcuDevType);
			builder.AppendLine(ProjectId);
			builder.AppendLine(Routing);
			builder.AppendLine(Build);
			builder.AppendLine(BuildDate);
			return builder.ToString();
		}
	}
}
