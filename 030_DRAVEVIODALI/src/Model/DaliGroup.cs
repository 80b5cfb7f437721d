/*
 * Tracks one group on an output: its configuration and the set of slave indices that belong to it.
 * A group counts as active only while it has at least one member. Two flags let callers tell a
 * configuration or membership that was actually set from the defaults created in the constructor.
 */
using System.Collections.Generic;
using DRAVEVIO.DALI.Configuration;

namespace DRAVEVIO.DALI.Model
{
    public class DaliGroup
    {
        public bool MembershipIsInitialized { get; private set; }

        public GroupConfiguration GroupConfiguration { get; private set; }

        public byte Output { get; }

        public byte GroupIndex { get; }

        private readonly HashSet<byte> _slaves;

        public bool IsActive => _slaves.Count > 0;

        public IEnumerable<byte> Slaves => _slaves;

        public DaliGroup(byte output, byte groupIndex)
        {
            Output = output;
            GroupIndex = groupIndex;
            _slaves = new HashSet<byte>();
            // This placeholder stays until UpdateGroupConfiguration swaps in a configuration
            // marked as initialized.
            GroupConfiguration = new GroupConfiguration(output, groupIndex, 0);
        }

        public void UpdateGroupConfiguration(GroupConfiguration groupConfiguration)
        {
            // The flag is set on the passed object itself, so the caller's instance is changed and
            // shared.
            groupConfiguration.IsConfigurationInitialized = true;
            GroupConfiguration = groupConfiguration;
        }

        public void AddSlave(byte slaveIndex)
        {
            _slaves.Add(slaveIndex);
        }

        public void RemoveSlave(byte slaveIndex)
        {
            _slaves.Remove(slaveIndex);
        }

        public void UpdateMembership(IEnumerable<int> newMembers)
        {
            // Members are replaced, not merged. Each int is cast to byte, so 256 becomes 0, and
            // duplicates collapse in the set.
            _slaves.Clear();
            foreach (var item in newMembers)
            {
                _slaves.Add((byte)item);
            }
            MembershipIsInitialized = true;
        }

        public override string ToString()
        {
            return $"Output: {Output}, GroupIndex: {GroupIndex}, IsActive: {IsActive}, Slaves: {string.Join(",", _slaves)}";
        }
    }
}
