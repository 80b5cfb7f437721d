/*
 * Firmware update service codes. Codes 0x84 and higher start the update or change files, and the
 * lower codes open or read.
 */
namespace Pellabex.Communication
{
	/// <summary>
	/// BSG 6.1.6.1
	/// </summary>
	public enum FirmwareUpdateServiceIdentifier
	{
		OpenFile = 0x01,
		ReadCrcList = 0x02,
		ReadDirectory = 0x03,
		ReadFile = 0x04,
		StartUpdate = 0x84,
		CreateFile = 0x85,
		WriteFile = 0x86,
		CloseFile = 0x87,
		DeleteFile = 0x88
	}
}
