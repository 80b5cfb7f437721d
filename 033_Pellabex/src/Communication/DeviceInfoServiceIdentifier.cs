/*
 * Service codes for the device interface object. Every member with the 0x80 bit set writes, sets
 * or updates something. Where a read shares the low bits, the write is the read plus 0x80, as with
 * ReadIcon 0x0A and WriteIcon 0x8A.
 */
namespace Pellabex.Communication
{
	/// <summary>
	/// Avaliabale Services for interface object device. BSG 6.1.2.1
	/// </summary>
	public enum DeviceInfoServiceIdentifier
	{
		ReadBinaryBlockDescription = 0x00,
		ReadBinaryBlock = 0x01,
		WriteBinaryBlock = 0x81,
		ReadBasicInfo = 0x02,
		ReadVersions = 0x03,

		ReadUserFriendlyName = 0x04,
		WriteUserFriendlyName = 0x84,

		ReadRoomOrFloorNumber = 0x05,
		WriteRoomOrFloorNumber = 0x85,

		/// <summary>
		/// Has no read counterpart, and 0x06 is unused in this enum.
		/// </summary>
		UpdateConsistencyFlag = 0x86,

		WritePrivateKey = 0x87,
		SetAwakeDuration = 0x88,

		ReadSelectedFunction = 0x09,
		WriteSelectedFunction = 0x89,

		ReadIcon = 0x0A,
		WriteIcon = 0x8A,

		ReadSubDeviceBasicInfo = 0x0B,

		ReadHealth = 0x0C,

		ReadBatteryInfo = 0x0D,

		// Startup Guide Page 193
		ReadManufacturerData = 0x0E,
		WriteManufacturerData = 0x8E,

		ReadDependencyStep = 0x0F,
		WriteSerialNumber = 0x90,
		ReadClientSessionInfo = 0x11,
		RequestClientSession = 0x12,
		DirectMemoryAccess = 0x13,

		ReadVersionList = 0x14,
		WriteBluetoothOOBSecret = 0x95,
		WriteIdentify = 0x96,
		ReadDemoMode = 0x18,
		WriteDemoMode = 0x98,
	}
}
