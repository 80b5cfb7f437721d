/*
 * Parses a firmware text stream into one FirmwareBlock per line, read eagerly in file order.
 */
using System.Collections.Generic;

namespace lanleLor.Calbevio.Firmware
{
    public class Firmware
    {
        public IEnumerable<FirmwareBlock> Blocks { get; internal set; }

        public Firmware(System.IO.Stream input)
        {
            var blocks = new List<FirmwareBlock>();
            // Disposing the reader also closes the caller's stream. Every line, including an empty
            // one, becomes a block, and a line without hex pairs makes FirmwareBlock throw.
            using (var reader = new System.IO.StreamReader(input))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    blocks.Add(new FirmwareBlock(line));
                }
            }

            Blocks = blocks;
        }
    }
}
