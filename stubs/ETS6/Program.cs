/*
 * STAND-IN for the engineering program (ETS6), which cannot be had here. It reports ready on its
 * first output line, naming the arguments it was given, and then runs until it is ended or its
 * input closes, as the launcher expects of the real program.
 */
using System;

namespace Ets6StandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("ready: " + string.Join(" ", args));
            Console.Out.Flush();
            while (Console.In.ReadLine() != null)
            {
            }
            return 0;
        }
    }
}
