/*
 * Applies a checksum to a temporary file, then checks that the stored and computed sums agree
 * until one byte changes.
 */
using System.IO;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class FileCheckSumTests
    {
        [Fact]
        public void AppliedChecksumMatchesUntilAByteChanges()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 });
            Assert.True(FileCheckSum.ApplyCheckSum(file));
            ulong existing;
            // CheckSumOfFile returns the computed sum and puts the stored one in existing.
            Assert.Equal(FileCheckSum.CheckSumOfFile(file, out existing), existing);
            Assert.NotEqual(0UL, existing);

            var bytes = File.ReadAllBytes(file);
            // Inverting byte 17 must change the computed sum.
            bytes[17] ^= 0xFF;
            File.WriteAllBytes(file, bytes);
            Assert.NotEqual(FileCheckSum.CheckSumOfFile(file, out existing), existing);
            File.Delete(file);
        }
    }
}
