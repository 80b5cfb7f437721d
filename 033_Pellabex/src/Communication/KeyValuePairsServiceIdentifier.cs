/*
 * Key-value pair service codes. Reads are below 0x80, while writes, deletes and listener changes
 * carry the 0x80 bit.
 */
namespace Pellabex.Communication
{
	/// <summary>
	/// BSG C.7 Page 247
	/// </summary>
	public enum KeyValuePairsServiceIdentifier
	{
		ReadKeyValuePair = 0x01,
		WriteKeyValuePair = 0x81,
		DeleteKeyValuePair = 0x82,
		ReadKeyValuePairInstance = 0x03,
		WriteKeyValuePairInstance = 0x83,
		RegisterUpdateListener = 0x84,
		UnregisterUpdateListener = 0x85,
	}
}
