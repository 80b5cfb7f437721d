/*
 * Exposes an IUpdateOverview through a get-only property.
 */
using lanleLor.Base.ViewModels;

namespace lanleLor.Base.Interfaces
{
	public interface IUpdatesTab
	{
		IUpdateOverview Overview { get; }
	}
}
