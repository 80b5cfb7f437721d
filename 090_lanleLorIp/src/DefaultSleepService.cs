using System.Threading;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip
{
    /// <summary>Waits by blocking the calling thread.</summary>
    public class DefaultSleepService : ISleepService
    {
        public void Sleep(int miliseconds)
        {
            Thread.Sleep(miliseconds);
        }
    }
}
