/*
 * Starts an executable with one argument string; StandaloneUpdateRunner calls it through the
 * IProcessRunner it receives.
 */
using System.Diagnostics;

namespace lanleLor.Update
{
    public class ProcessRunner : IProcessRunner
    {
        public void Start(string newUpdaterLocation, string param)
        {
            Process.Start(newUpdaterLocation, param);
        }
    }
}
