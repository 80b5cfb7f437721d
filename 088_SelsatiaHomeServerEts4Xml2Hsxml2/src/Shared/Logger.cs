/*
 * Prints messages to the console only while the process-wide ExtendenLog switch is on; otherwise
 * it drops them.
 */
using System;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    public static class Logger
    {
        public static bool ExtendenLog { get; set; }
        public static void WriteLog(string messageText)
        {
            if(ExtendenLog)
            {
                Console.WriteLine(messageText);
            }
        }
    }
}
