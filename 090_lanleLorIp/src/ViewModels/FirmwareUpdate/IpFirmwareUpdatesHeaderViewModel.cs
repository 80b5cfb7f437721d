/*
 * Tab header for the IP firmware updates tab; it adds nothing to its base class.
 */
namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
	using Base.ViewModels;

	public class IpFirmwareUpdatesHeaderViewModel : TabHeaderViewModelBase
	{
	}
}
