/*
 * Switches the channels list between enabled and disabled.
 */
namespace Extension.Calbevio.Model
{
    public interface IChannelsListController
    {
        void EnableChannelsList();
        void DisableChannelsList();
    }
}
