/*
 * Parses a firmware text stream into one FirmwareBlock per non-blank line, read eagerly in file order.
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
            // Disposing the reader also closes the caller's stream. A blank line is skipped; any other
            // line becomes a block, and one without hex pairs makes FirmwareBlock throw.
            using (var reader = new System.IO.StreamReader(input))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                        blocks.Add(new FirmwareBlock(line));
                }
            }

            Blocks = blocks;
        }
    }
}
