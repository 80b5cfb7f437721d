/*
 * Reports OS capability from Environment.OSVersion: major version 6 or later counts as .NET 4.5
 * capable, and version 6.1 or later counts as TLS 1.2 capable.
 */
using System;

namespace Selsatia.Common.Core
{
    public static class OSUtils
    {
        public const string NET35Dir = "net35";
        
        public static bool OSIsNet45Capable => Environment.OSVersion.Version.Major >= 6;
        
        public static bool OSIsTls12Capable => Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 1);
    }   
}
