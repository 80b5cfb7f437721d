/*
 * Shows message boxes through overloads, each dropping trailing arguments from the full form, plus
 * error and information helpers.
 */
using System.Windows;

namespace lanleLor.Base.Interfaces
{
	public interface IMessageBoxService
	{
		MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);
		MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon);
		MessageBoxResult Show(string messageText, string caption);
		MessageBoxResult Show(string messageText);
		/// <summary>
		/// useDispatcher defaults to true in both helpers, but only the information helper makes
		/// caption optional.
		/// </summary>
		void ShowError(string messageText, string caption, bool useDispatcher = true);
		void ShowInformation(string messageText, string caption = null, bool useDispatcher = true);
	}
}
