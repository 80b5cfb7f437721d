/*
 * Wraps a Hawk compare helper that only this assembly can supply; it exposes no members.
 */
namespace Cyteza.Ets.Sdk.PlugIn
{
	public sealed class CompareDeviceHelper
	{
		private readonly Cyteza.Ets.Hawk.TypeDefinitions.CompareDeviceHelper _helper;
		internal CompareDeviceHelper(Cyteza.Ets.Hawk.TypeDefinitions.CompareDeviceHelper helper)
		{
			this._helper = helper;
		}
	}
}
