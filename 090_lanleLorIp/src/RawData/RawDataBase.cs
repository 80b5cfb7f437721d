/*
 * Common base for the reply parsers. It holds each displayable field as a preformatted "Label =
 * value" string and supplies the formatting helpers that subclasses call from their constructors.
 * This constructor runs before any subclass constructor and fills the serial number and physical
 * address. Subclasses may overwrite those values afterwards. The default ToString lists only the
 * generic fields, in a fixed order.
 */
namespace lanleLor.Ip.RawData
{
	using System;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using Utils;
	using static System.Environment;

	public abstract class RawDataBase : IRawData
	{
		/// <summary>
		/// Matches text such as "3.1.1234": a single-digit major, a single-digit minor and a
		/// four-digit build.
		/// </summary>
		protected const string FirmwarePattern = @"(?<MajorVersion>\d)\." +
		                                         @"(?<MinorVersion>\d)\." +
		                                         @"(?<Build>\d{4})";

		/// <summary>
		/// "IP", then one word character, then "/S", e.g. IPR/S or IPS/S.
		/// </summary>
		protected const string DeviceTypePattern = @"IP\w/S";

		/// <summary>
		/// In text such as "1.0v2.5", the part after "v" becomes EcuVersion.
		/// </summary>
		protected const string EcuPattern = @"(\d\.\d)v" +
		                                    @"(?<EcuVersion>\d\.\d)";

		/// <summary>
		/// A single-digit DHCP flag, which ParseNetworkParameters removes from the displayed
		/// settings.
		/// </summary>
		protected internal const string DhcpPattern = @"DHCP=(?<DhcpValue>\d)";
		protected const string DravevioPreffix = "DRAVEVIO ";
		string _majorVersion;

		public string DeviceType { get; protected set; }
		public string DeviceName { get; protected set; }
		public string IpAddress { get; protected set; }
		public string Subnet { get; protected set; }
		public string Gateway { get; protected set; }
		public string BuildNumber { get; protected set; }
		public string Firmware { get; protected set; }
		public string IpAddressAssignmentMethod { get; protected set; }
		public string IpAddressSettings { get; protected set; }
		public string BaseT { get; protected set; }
		public string SerialNumber { get; protected set; }
		public string PhysicalAddress { get; protected set; }
		public string ProgrammingMode { get; protected set; }
		public string BusState { get; protected set; }
		public string RoutingMulticast { get; protected set; }
		public string MacAddress { get; protected set; }

		protected RawDataBase(string input)
		{
			var lines = input.Split(new[] {NewLine, "\n"}, StringSplitOptions.None);

			var serNumLine = lines.FirstOrDefault(l => l.Contains("SerNum"));
			if (serNumLine != null)
			{
				SerialNumber = ParseSerialNumber(serNumLine);
			}

			// Lines are matched by substring, so this takes the first line with "PA" anywhere in
			// it, not only a line that starts with it.
			var paLine = lines.FirstOrDefault(l => l.Contains("PA"));
			if (paLine != null)
			{
				// This is a virtual call inside a constructor, so an override runs before the
				// subclass constructor body.
				PhysicalAddress = ParsePhysicalAddress(paLine);
			}
		}

		protected string FormatLine(string[] lines, string paramName, string newParamName = null)
		{
			if (newParamName == null)
			{
				return lines.First(l => l.Contains(paramName))
				            .Replace(string.Format("{0}=", paramName), string.Format("{0} = ", paramName))
				            .Trim();
			}

			return lines.First(l => l.Contains(paramName))
			            .Replace(string.Format("{0}=", paramName), string.Format("{0} = ", newParamName))
			            .Trim();
		}


		/// <summary>
		/// Builds a firmware label from two lines. With firmwareLine "IPS/S 3.1.1234" and ecuLine
		/// "1.0v2.5", it returns "Firmware = IPS_S_31_V2.5.1234". Groups that don't match give
		/// empty strings instead of throwing. The major version is also stored in _majorVersion.
		/// </summary>
		protected string ParseFirmware(string firmwareLine, string ecuLine)
		{
			var match = Regex.Match(firmwareLine, FirmwarePattern);
			var deviceType = Regex.Match(firmwareLine, DeviceTypePattern).Value
			                      .Replace(@"/", @"_");
			_majorVersion = match.Groups["MajorVersion"].Value;
			var minorVersion = match.Groups["MinorVersion"].Value;
			var build = match.Groups["Build"].Value;
			var ecuVersion = Regex.Match(ecuLine, EcuPattern).Groups["EcuVersion"].Value;
			return "Firmware = " + deviceType + "_" + _majorVersion + minorVersion + "_V" + ecuVersion + "." + build;
		}

		/// <summary>
		/// Both AutoIP/DHCP options show the same text. Any value other than those two and Fixed
		/// shows "Unknown".
		/// </summary>
		string Render(IpAssignmentMethod ipAssignmentMethod)
		{
			if (ipAssignmentMethod == IpAssignmentMethod.AutoIpOrDHCPOption1 ||
			    ipAssignmentMethod == IpAssignmentMethod.AutoIpOrDHCPOption2)
			{
				return "AutoIP or DHCP";
			}

			if (ipAssignmentMethod == IpAssignmentMethod.Fixed)
			{
				return "Fixed";
			}

			return "Unknown";
		}


		protected string ParseIpAddressAssignmentMethod(IIPDevice device) =>
			@"IP address assignment method = " + Render(device.IPAssignmentMethod);

		protected string ParseNetworkParameters(string networkParametersLine) =>
			Regex.Replace(networkParametersLine, DhcpPattern, string.Empty)
			     .Replace("IpAddr=", "IP address = ")
			     .Replace("Subnet=", "Subnet = ")
			     .Replace("Gateway=", "Gateway = ")
			     .Trim();

		protected string ParseBaseT(string baseTLine) => baseTLine.Replace("BaseT=", "BaseT = ");

		/// <summary>
		/// Every colon is removed, so "SerNum=00:11:22" becomes "Serial number = 001122".
		/// </summary>
		protected string ParseSerialNumber(string serialNumberLine) =>
			serialNumberLine.Replace("SerNum=", "Serial number = ")
			                .Replace(":", string.Empty)
			                .Trim();

		/// <summary>
		/// Expects "PA=0x" followed by hex digits. For example, "PA=0x1101" parses to 4353 and is
		/// shown in IndividualAddress's string form. Any parse failure, including values above
		/// 0xFFFF or a line in another shape, gives "Unknown".
		/// </summary>
		protected virtual string ParsePhysicalAddress(string physicalAddressLine)
		{
			try
			{
				var physicalAddress =
					new IndividualAddress(
						ushort.Parse(physicalAddressLine.Replace(@"PA=0x", string.Empty),
						             System.Globalization.NumberStyles.HexNumber));
				return string.Format("Physical address = {0}", physicalAddress);
			}
			catch (Exception)
			{
				return "Physical address = Unknown";
			}
		}

		protected string ParseProgrammingMode(string programmingModeLine)
		{
			// Only the exact strings "OFF" and "ON" are recased; any other value is shown as it
			// is.
			var programmingMode = programmingModeLine.Replace("ProgMode=", string.Empty);
			if (programmingMode == "OFF")
			{
				programmingMode = "Off";
			}
			else if (programmingMode == "ON")
			{
				programmingMode = "On";
			}

			return "Programming mode = " + programmingMode;
		}


		protected string ParseRoutingMulticast(string routingMulticaseLine) =>
			"Routing multicast = " + routingMulticaseLine.Replace("RoutingMC=", string.Empty);

		/// <summary>
		/// Subclasses with extra fields override this with their own order.
		/// </summary>
		public override string ToString()
		{
			var rawData = new StringBuilder();
			rawData.AppendLineIfNotEmpty(Firmware);
			rawData.AppendLineIfNotEmpty(IpAddressAssignmentMethod);
			rawData.AppendLineIfNotEmpty(IpAddressSettings);
			rawData.AppendLineIfNotEmpty(BaseT);
			rawData.AppendLineIfNotEmpty(SerialNumber);
			rawData.AppendLineIfNotEmpty(PhysicalAddress);
			rawData.AppendLineIfNotEmpty(ProgrammingMode);
			rawData.AppendLineIfNotEmpty(BusState);
			rawData.AppendLineIfNotEmpty(RoutingMulticast);
			return rawData.ToString();
		}
	}
}
