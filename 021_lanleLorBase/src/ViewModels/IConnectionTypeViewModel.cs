/*
 * Initialized with the extensions manager; exposes a description view model and an enabled flag.
 */
using lanleLor.Base.Interfaces;

namespace lanleLor.Base.ViewModels
{
	public interface IConnectionTypeViewModel
	{
		void Initialize(IExtensionsManager extensionsManager);
		ViewModelBase DescriptionViewModel { get; }
		bool IsEnabled { get; }
	}
}
