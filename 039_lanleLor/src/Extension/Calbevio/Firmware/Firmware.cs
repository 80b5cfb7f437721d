/*
 * Parses a firmware text stream into blocks, one FirmwareBlock per line, blank lines skipped.
 * Disposing the StreamReader also closes the input stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Extension.Calbevio.Firmware
{
    public class Firmware
    {
        public IEnumerable<FirmwareBlock> Blocks { get; internal set; }

        public Firmware(Stream input)
        {
            List<FirmwareBlock> firmwareBlockList = new List<FirmwareBlock>();

            using (StreamReader streamReader = new StreamReader(input))
            {
                string line;
                while ((line = streamReader.ReadLine()) != null)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                        firmwareBlockList.Add(new FirmwareBlock(line));
                }

            }
            Blocks = firmwareBlockList;
        }
    }
}
