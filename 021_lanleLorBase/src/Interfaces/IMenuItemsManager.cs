/*
 * Adds and removes MenuViewModel entries.
 */
using lanleLor.Base.ViewModels;

namespace lanleLor.Base.Interfaces
{
	public interface IMenuItemsManager
	{
		void Add(MenuViewModel menuViewModel);
		void Remove(MenuViewModel menuViewModel);
	}
}
