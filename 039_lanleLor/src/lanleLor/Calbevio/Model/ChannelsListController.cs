/*
 * Enables or disables the extension's channel list by writing IsEnabled on its view model.
 * Repeated calls just set the same value again.
 */
namespace lanleLor.Calbevio.Model
{
    using lanleLor.Base.Interfaces;

    public class ChannelsListController : IChannelsListController
    {
        private readonly IExtension _extension;

        public ChannelsListController(IExtension extension)
        {
            this._extension = extension;
        }

        public void EnableChannelsList()
        {
            this._extension.ChannelsListViewModel.IsEnabled = true;
        }

        public void DisableChannelsList()
        {
            this._extension.ChannelsListViewModel.IsEnabled = false;
        }
    }
}
