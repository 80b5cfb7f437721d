/*
 * STAND-IN for a bus-to-DALI gateway device on the in-memory bus. Each DALI channel is an interface
 * object whose command property (218) takes three-byte commands: 1/2 scan the lamps (new or post
 * installation), 5 puts one lamp in a group (0x20: none), 24 applies the assignment table
 * (property 224), 11 sets a lamp's level, 8 switches a group, 4 blinks. The status is read back from
 * the same property ({0, lamps found, 0} when done); the device table (203, four bytes per short
 * address: type, subtype, group or 0xFF when absent, short address) and the lamp states (205, five
 * bytes per short address: byte 1 failures, byte 3 level) follow the commands.
 */
using System.Collections.Generic;

namespace Cyteza.Falcon.Simulation
{
    public class SimulatedDaliGateway : SimulatedDevice
    {
        public const int CommandProperty = 218;
        public const int DeviceTableProperty = 203;
        public const int StateProperty = 205;
        public const int AssignmentProperty = 224;
        public const byte NoGroup = 0x20;

        /// <summary>
        /// The lamps wired to each channel (object index): short address and DALI device type.
        /// </summary>
        public Dictionary<int, Dictionary<byte, byte>> Lamps { get; } = new Dictionary<int, Dictionary<byte, byte>>();

        /// <summary>
        /// Group of each lamp found (NoGroup when none), by channel and short address.
        /// </summary>
        public Dictionary<(int, byte), byte> Groups { get; } = new Dictionary<(int, byte), byte>();

        /// <summary>
        /// Level of each lamp found (0 off, 0xFF full), by channel and short address.
        /// </summary>
        public Dictionary<(int, byte), byte> Levels { get; } = new Dictionary<(int, byte), byte>();

        public override void WriteProperty(int objectIndex, int propertyId, int startIndex, int count, byte[] data)
        {
            base.WriteProperty(objectIndex, propertyId, startIndex, count, data);
            if (propertyId != CommandProperty)
                return;

            Lamps.TryGetValue(objectIndex, out Dictionary<byte, byte> lamps);
            switch (data[0])
            {
                case 1:
                case 2:
                    if (data[0] == 1)
                        Groups.Clear();
                    foreach (byte shortAddress in lamps?.Keys ?? (IEnumerable<byte>)new byte[0])
                    {
                        if (!Groups.ContainsKey((objectIndex, shortAddress)))
                            Groups[(objectIndex, shortAddress)] = NoGroup;
                        if (!Levels.ContainsKey((objectIndex, shortAddress)))
                            Levels[(objectIndex, shortAddress)] = 0;
                    }
                    Done(objectIndex, lamps?.Count ?? 0);
                    break;
                case 5:
                    if (Groups.ContainsKey((objectIndex, data[1])))
                        Groups[(objectIndex, data[1])] = data[2];
                    Done(objectIndex, 0);
                    break;
                case 24:
                    byte[] table = ReadProperty(objectIndex, AssignmentProperty, 1, 64, 2) ?? new byte[0];
                    for (int i = 0; i + 1 < table.Length; i += 2)
                    {
                        if (Groups.ContainsKey((objectIndex, table[i])))
                            Groups[(objectIndex, table[i])] = table[i + 1];
                    }
                    Done(objectIndex, 0);
                    break;
                case 11:
                    if (Levels.ContainsKey((objectIndex, data[1])))
                        Levels[(objectIndex, data[1])] = data[2];
                    Done(objectIndex, 0);
                    break;
                case 8:
                    foreach (var lamp in new List<(int, byte)>(Groups.Keys))
                    {
                        if (lamp.Item1 == objectIndex && Groups[lamp] == data[1])
                            Levels[lamp] = data[2];
                    }
                    Done(objectIndex, 0);
                    break;
                default:
                    Done(objectIndex, 0);
                    break;
            }
        }

        /// <summary>
        /// Ends a command: status {0, count, 0}, and the device and state tables as they now are.
        /// </summary>
        private void Done(int objectIndex, int count)
        {
            Properties[(objectIndex, CommandProperty)] = new byte[] { 0, (byte)count, 0 };
            byte[] table = new byte[64 * 4];
            byte[] states = new byte[64 * 5];
            for (byte shortAddress = 0; shortAddress < 64; shortAddress++)
            {
                bool found = Groups.TryGetValue((objectIndex, shortAddress), out byte group);
                table[shortAddress * 4] = found ? Lamps[objectIndex][shortAddress] : (byte)0;
                table[shortAddress * 4 + 2] = found ? group : (byte)0xFF;
                table[shortAddress * 4 + 3] = shortAddress;
                states[shortAddress * 5 + 3] = found ? Levels[(objectIndex, shortAddress)] : (byte)0;
            }
            Properties[(objectIndex, DeviceTableProperty)] = table;
            Properties[(objectIndex, StateProperty)] = states;
        }
    }
}
