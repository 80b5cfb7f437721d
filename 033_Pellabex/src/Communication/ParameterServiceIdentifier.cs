/*
 * Parameter service codes. Each write is its read plus 0x80; for example, ReadValueOneChannel is
 * 0x01 and WriteValueOneChannel is 0x81.
 */
namespace Pellabex.Communication
{
	/// <summary>
	/// BSG Table 149
	/// </summary>
	public enum ParameterServiceIdentifier
	{
		ReadValueOneChannel = 0x01,
		WriteValueOneChannel = 0x81,

		ReadValueFreeList = 0x02,
		WriteValueFreeList = 0x82,

		ReadSequence = 0x03,
		ReadString = 0x04,
		WriteSequence = 0x83,
		ReadValueOl = 0x05,
		ReadValueOcl = 0x06
	}
}
