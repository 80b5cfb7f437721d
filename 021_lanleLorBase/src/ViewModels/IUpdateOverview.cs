/*
 * Reports visibility, assembly update state and connection status, and offers a Refresh call.
 */
using lanleLor.Utils;
using lanleLor.Base.Updates;

namespace lanleLor.Base.ViewModels
{
	public interface IUpdateOverview
	{
		bool IsVisible { get; }
		AssemblyState UpdateState { get; }
		ConnectionStatus ConnectionStatus { get; }
		void Refresh();
	}
}
