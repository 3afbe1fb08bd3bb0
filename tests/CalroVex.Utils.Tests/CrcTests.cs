/*
 * Checks TriosCrc against the standard CRC-32 check value of "123456789".
 */
using System.Text;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class CrcTests
    {
        [Fact]
        public void Crc32OfTheCheckString()
        {
            Assert.Equal(0xCBF43926u, TriosCrc.CalculateFromBytes(Encoding.ASCII.GetBytes("123456789")));
        }
    }
}
