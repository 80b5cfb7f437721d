/*
 * Fallback raw-data holder whose ToString returns the input text exactly as given. The field
 * properties stay null unless a subclass sets them through the protected setters.
 */
namespace lanleLor.Ip.RawData
{
	public class DefaultRawData : IRawData
	{
		readonly string _rawData;

		/// <summary>
		/// Input may be null, because the factory passes a null reply straight here; ToString then
		/// returns null.
		/// </summary>
		public DefaultRawData(string input) => _rawData = input;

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

		public override string ToString() => _rawData;
	}
}
