/*
 * Navigates between panels: it shows a PanelStates panel, goes back with an argument or home, and
 * clears history.
 */
using System.ComponentModel;
using lanleLor.Base.ViewModels;

namespace lanleLor.Base.Interfaces
{
	public interface IUIPresenter : INotifyPropertyChanged
	{
		ViewModelBase ActivePanelViewModel { get; set; }
		PanelStates CurrentState { get; }
		void Back(object args);
		void Home();
		void ClearHistory();
		void Show(PanelStates panelState);
	}
}
