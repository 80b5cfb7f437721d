using System.Windows;
using lanleLor.Base.Interfaces;

namespace lanleLor.GUI
{
    /// <summary>Message boxes of the tool, shown on the UI thread.</summary>
    public class MessageBoxService : IMessageBoxService
    {
        private readonly IDispatcherService _dispatcherService;

        public MessageBoxService(IDispatcherService dispatcherService)
        {
            _dispatcherService = dispatcherService;
        }

        public MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            var result = defaultResult;
            _dispatcherService.Invoke(() => result = MessageBox.Show(messageText, caption, button, icon, defaultResult));
            return result;
        }

        public MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
            => Show(messageText, caption, button, icon, MessageBoxResult.None);

        public MessageBoxResult Show(string messageText, string caption)
            => Show(messageText, caption, MessageBoxButton.OK, MessageBoxImage.None);

        public MessageBoxResult Show(string messageText) => Show(messageText, string.Empty);

        public void ShowError(string messageText, string caption, bool useDispatcher = true)
            => Show(messageText, caption, MessageBoxButton.OK, MessageBoxImage.Error);

        public void ShowInformation(string messageText, string caption = null, bool useDispatcher = true)
            => Show(messageText, caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
    }
}
