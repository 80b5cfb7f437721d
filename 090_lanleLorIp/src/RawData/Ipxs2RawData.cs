/*
 * Version 2 IPR/S and IPS/S parser. On top of the shared fields, it reads routing multicast from
 * index 7, but only when the reply does not mention "IPS/S".
 */
namespace lanleLor.Ip.RawData
{
	using IPRS30;
	using static System.Environment;

	public class Ipxs2RawData : IpxsRawData
	{
		public Ipxs2RawData(string rawData, IIPDevice device) : base(rawData, device)
		{
			var lines = rawData.Split(new[] {NewLine, "\n"}, System.StringSplitOptions.None);
			if (!rawData.Contains("IPS/S"))
			{
				RoutingMulticast = ParseRoutingMulticast(lines[7]);
			}
		}
	}
}
