/*
 * Byte-level contract: Initialize reads from data at offset, and Serialize produces bytes. Inside
 * lanleLor.Ip this name hides System.IConvertible.
 */
namespace lanleLor.Ip {
	public interface IConvertible
	{
		void Initialize(byte[] data, int offset);
		byte[] Serialize();
	}
}
