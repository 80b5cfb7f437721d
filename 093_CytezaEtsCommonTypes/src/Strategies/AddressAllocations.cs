namespace Cyteza.Ets.Common.Types.Strategies
{
    /// <summary>
    /// How new addresses (areas, lines, devices, group addresses and ranges) are chosen.
    /// </summary>
    public enum AddressAllocations
    {
        /// <summary>The lowest free addresses.</summary>
        FirstFree,
        /// <summary>Free addresses above the highest address in use.</summary>
        Append,
        /// <summary>Free addresses from a given start address on.</summary>
        StartAt,
        /// <summary>The source addresses moved by a given offset.</summary>
        Offset,
        /// <summary>The addresses of the source objects, moved by an offset per copy.</summary>
        AddressAllocationsWithOffset,
        /// <summary>Consecutive addresses from the start address on, taken or not.</summary>
        Sequential,
        /// <summary>No address is given (an unaddressed object).</summary>
        Floating,
        /// <summary>Exactly the given address.</summary>
        Fixed,
        /// <summary>The given address, or the next free one from it on.</summary>
        Default = StartAt
    }
}
