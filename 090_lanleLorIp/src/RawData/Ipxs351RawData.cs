/*
 * Passes the raw data string to RawDataBase and writes console output when constructed.
 */
using System;

using lanleLor.Utils;

namespace lanleLor.Ip.RawData
{
    public class Ipxs351RawData : RawDataBase
    {
        public Ipxs351RawData(string rawData, IIPDevice device) : base(rawData)
        {
            // The split uses both Environment.NewLine and a bare "\n", and StringSplitOptions.None
            // keeps empty entries.
            Console.WriteLine(rawData.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None));
        }
    }
}
