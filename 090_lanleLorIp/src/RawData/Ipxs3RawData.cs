/*
 * Version 2.5 and 3 parser. Routing multicast is read from index 7 only for devices that implement
 * IUnicastDevice; for any other device it is set to an empty string.
 */
namespace lanleLor.Ip.RawData
{
	using IPRS30;
	using static System.Environment;

	public class Ipxs3RawData : IpxsRawData
	{
		public Ipxs3RawData(string rawData, IIPDevice device) : base(rawData, device)
		{
			var lines = rawData.Split(new[] {NewLine, "\n"}, System.StringSplitOptions.None);
			if (device is IUnicastDevice)
			{
				RoutingMulticast = ParseRoutingMulticast(lines[7]);
			}
			else
			{
				RoutingMulticast = string.Empty;
			}
		}
	}
}
