namespace System.Security.Cryptography
{
    /// <summary>RandomNumberGenerator.GetInt32 of newer frameworks, which net48 lacks.</summary>
    public static class RandomNumberGeneratorExtensions
    {
        extension(RandomNumberGenerator)
        {
            /// <summary>A uniformly distributed random integer from fromInclusive up to toExclusive.</summary>
            public static int GetInt32(int fromInclusive, int toExclusive)
            {
                if (fromInclusive >= toExclusive) throw new ArgumentException("The range is empty.");
                uint range = (uint)(toExclusive - fromInclusive);
                uint limit = uint.MaxValue - uint.MaxValue % range;
                var bytes = new byte[4];
                using var generator = RandomNumberGenerator.Create();
                uint value;
                do
                {
                    generator.GetBytes(bytes);
                    value = BitConverter.ToUInt32(bytes, 0);
                } while (value >= limit);
                return (int)(fromInclusive + value % range);
            }
        }
    }
}
