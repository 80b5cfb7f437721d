/*
 * Turns the UI's channel list on or off.
 */
namespace lanleLor.Calbevio.Model
{
    public interface IChannelsListController
    {
        void EnableChannelsList();

        void DisableChannelsList();
    }
}
