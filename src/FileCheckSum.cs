using System.IO;

namespace CalroVex.Utils
{
    /// <summary>
    /// Helper class for calculating and appending a checksum to a file.
    /// </summary>
    public static class FileCheckSum
    {
        #region Constants
        /// <summary>
        /// Byte offset to value.
        /// </summary>
        public const long Byteoffsettovalue = 10;

        /// <summary>
        /// Marker written as the last 8 bytes of a file that carries an appended checksum.
        /// </summary>
        public const ulong Checksummarker = 0xFFFFFFFFFFFE4A89;
        #endregion

        /// <summary>
        /// ApplyCheckSum to the end of an existing file.
        /// </summary>
        /// <param name="fileName">file to update.</param>
        /// <returns>success.</returns>
        public static bool ApplyCheckSum(string fileName)
        {
            bool success = false;
            if (File.Exists(fileName))
            {
                // The file is read and summed first, then reopened for writing, and the checksum
                // and marker are appended at the end. An existing trailer is not removed, so
                // applying twice leaves two trailers, although the sum skips the last one.
                FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fileStream);
                ulong existingCheckSum;
                ulong checkSum = CheckSumOfFile(reader, out existingCheckSum);
                reader.Close();
                fileStream.Close();
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
                BinaryWriter writer = new BinaryWriter(fileStream);
                writer.BaseStream.Position = writer.BaseStream.Length;
                writer.Write(checkSum);
                writer.Write(Checksummarker);
                writer.Close();
                fileStream.Close();
                success = true;
            }

            return success;
        }

        /// <summary>
        /// CheckSum of an existing file.
        /// </summary>
        /// <param name="fileName">file name.</param>
        /// <param name="existingChecksum">existing value returned.</param>
        /// <returns>checksum.</returns>
        public static ulong CheckSumOfFile(string fileName, out ulong existingChecksum)
        {
            ulong checkSum = 0;
            existingChecksum = 0;
            if (File.Exists(fileName))
            {
                FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(stream);
                checkSum = CheckSumOfFile(reader, out existingChecksum);
                reader.Close();
                stream.Close();
            }

            return checkSum;
        }

        /// <summary>
        /// Calculate the checksum of an open file.
        /// </summary>
        /// <param name="reader">file reader.</param>
        /// <param name="existingChecksum">--returned existing checksum value.</param>
        /// <returns>checksum.</returns>
        public static ulong CheckSumOfFile(BinaryReader reader, out ulong existingChecksum)
        {
            ulong checkSum = 0;

            existingChecksum = 0;
            if (reader != null && reader.BaseStream.Length > 0)
            {
                bool detected = false;
                // The trailer is only looked for in files over 16 bytes, so a file of exactly 16
                // bytes is summed whole.
                if (reader.BaseStream.Length > 16)
                {
                    // Look for ulong marker code
                    reader.BaseStream.Position = reader.BaseStream.Length - 8;
                    if (reader.ReadUInt64() == Checksummarker)
                    {
                        detected = true;

                        // We have found the embedded checksum, while read the original value out.
                        reader.BaseStream.Position = reader.BaseStream.Length - 16;
                        existingChecksum = reader.ReadUInt64();
                    }
                }

                // Sum whole file.
                reader.BaseStream.Position = 0;
                long length = reader.BaseStream.Length;

                if (detected)
                {
                    // The checksum and marker (16 bytes) are left out of the sum, so a file with a
                    // trailer gives the same value as it did before the trailer was added.
                    length = reader.BaseStream.Length - 16;
                }

                long i = 0;
                // Sums 8-byte words. A tail shorter than 8 bytes is covered by rereading the last
                // 8 bytes, overlapping the previous word: for length 20, words at 0, 8 and 12.
                // Files under 8 bytes sum to 0. The sum wraps on overflow.
                while (i < length)
                {
                    if (i + 8 > length)
                    {
                        break;
                    }

                    checkSum += reader.ReadUInt64();
                    i += 8;
                    if (i < length && i + 8 > length)
                    {
                        i = length - 8;
                        reader.BaseStream.Position = i;
                    }
                }
            }

            return checkSum;
        }
    }
}
