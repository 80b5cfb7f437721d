/*
 * Three connection states: not connected, connected, or still connecting.
 */
namespace lanleLor.Communication
{
    public enum ConnectionStatus
    {
        NotConnected,
        Connected,
        Connecting
    }
}
