/*
 * Exception for a firmware file whose update is refused; the message names that file.
 */
namespace lanleLor.Ip.Exceptions
{
	using System;

	public class NotSupportedFirmwareException : Exception
	{
		public NotSupportedFirmwareException(string firmwareFileName) : base(
			$"Firmware update for firmware file {firmwareFileName} is not supported.") { }
	}
}
