/*
 * The gateway's device table (property 203): 64 entries of four bytes, one per DALI short address
 * position: device type, subtype, association (the group, 0xFF when no device is there) and short
 * address (0xFF: the entry's position).
 */
using System.Collections.Generic;

namespace JaldeMex.Omega.UI.Dali.Cyteza
{
    public class DaliCytezaDeviceConfiguration
    {
        public const byte NoDevice = 0xFF;

        public DaliCytezaDeviceConfiguration(byte[] config)
        {
            for (int index = 0; index < config.Length / 4; index++)
            {
                Entries.Add(new Entry(
                    config[index * 4], config[index * 4 + 1], config[index * 4 + 2],
                    config[index * 4 + 3] == NoDevice ? (byte)index : config[index * 4 + 3]));
            }
        }

        public List<Entry> Entries { get; } = new List<Entry>();

        public class Entry
        {
            public Entry(byte type, byte subType, byte association, byte shortAddress)
            {
                Type = type;
                SubType = subType;
                Association = association;
                ShortAddress = shortAddress;
            }

            public byte Type { get; }
            public byte SubType { get; }
            public byte Association { get; }
            public byte ShortAddress { get; }
            public bool IsPresent => Association != NoDevice;
        }
    }
}
