/*
 * States for reading properties, with separate disconnect states for errors and for custom
 * messages.
 */
namespace lanleLor.Base.ViewModels
{
	public enum PropertiesReadingViewModelState
	{
		Reading,
		Error,
		Disconnecting,
		DisconnectingDueToError,
		DisconnectingDueToErrorWithCustomMessageToUser,
		Disconnected
	}
}
