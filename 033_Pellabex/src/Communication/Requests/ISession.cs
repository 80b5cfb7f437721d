/*
 * Starts read or write sessions with a 20-second default timeout, and resets, revokes or stops
 * them.
 */
namespace Pellabex.Communication.Requests
{
    public interface ISession
    {
        void BeginRead(int sessionTimeoutInSec = 20);
        void BeginWrite(int sessionTimeoutInSec = 20);

        void Reset();

        void Revoke();

        void Stop();
    }
}
