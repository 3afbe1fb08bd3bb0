/*
 * Writes a file with a fixed header and two name/value pairs, then checks that MetadataReader.Read
 * returns exactly those pairs.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class MetadataReaderTests
    {
        [Fact]
        public void ReadsThePairsAfterTheHeader()
        {
            string file = Path.GetTempFileName();
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                // Three header records, each a 16-bit marker, a byte of 1 and a 32-bit zero, all
                // little-endian through BinaryWriter.
                foreach (short marker in new short[] { 0x2500, 0x2508, 0x2014 })
                {
                    writer.Write(marker);
                    writer.Write((byte)1);
                    writer.Write(0);
                }
                // The pair count comes before the pairs. Each string after it is length-prefixed
                // UTF-8.
                writer.Write(2);
                writer.Write("Operator");
                writer.Write("Ann");
                writer.Write("Instrument");
                writer.Write("R-2");
            }
            var pairs = MetadataReader.Read(file);
            // The file is deleted before the assertion, so a failure leaves no temporary file
            // behind.
            File.Delete(file);
            Assert.Equal(new Dictionary<string, string> { { "Operator", "Ann" }, { "Instrument", "R-2" } }, pairs);
        }
    }
}
