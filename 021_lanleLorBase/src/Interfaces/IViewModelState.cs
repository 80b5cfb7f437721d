/*
 * Entry, exit and back hooks for a view model state; BackAction returns a bool.
 */
using lanleLor.Base.Interfaces;

namespace lanleLor.Base.Interfaces
{
	public interface IViewModelState
	{
		void InputAction(PanelStates panelState);
		void OutputAction();
		bool BackAction(object args);
	}
}
