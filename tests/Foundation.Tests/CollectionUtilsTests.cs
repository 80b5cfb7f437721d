using System.Linq;
using lanleLor.Utils;
using Xunit;

namespace Foundation.Tests
{
    public class CollectionUtilsTests
    {
        [Fact]
        public void ConvertToBitMap_ListsTheSetBitsOfEachByte()
        {
            var bits = new byte[] { 0x05 }.ConvertToBitMap().ToList();
            Assert.Equal(8, bits.Count);
            Assert.Equal(1, bits[0]);
            Assert.Equal(0, bits[1]);
            Assert.Equal(1, bits[2]);
        }
    }
}
