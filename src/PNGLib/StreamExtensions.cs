using System.IO;

namespace CalroVex.Utils.PNGLib
{
    /// <summary>
    /// Big-endian reads and writes on a stream, as PNG files store their numbers.
    /// </summary>
    internal static class StreamExtensions
    {
        /// <summary>
        /// Reads exactly <paramref name="count"/> bytes, or throws when the stream ends first.
        /// </summary>
        public static byte[] ReadBytes(this Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    throw new EndOfStreamException(utilResources.StreamExtensions_ReadBytes_End_reached_);
                }

                read += n;
            }

            return buffer;
        }

        /// <summary>
        /// Reads a big-endian unsigned 32-bit number.
        /// </summary>
        public static uint ReadUInt32(this Stream stream)
        {
            byte[] b = stream.ReadBytes(4);
            return (uint)((b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]);
        }

        /// <summary>
        /// Reads a big-endian unsigned 16-bit number.
        /// </summary>
        public static ushort ReadUInt16(this Stream stream)
        {
            byte[] b = stream.ReadBytes(2);
            return (ushort)((b[0] << 8) | b[1]);
        }

        /// <summary>
        /// Writes a big-endian unsigned 32-bit number.
        /// </summary>
        public static void WriteUInt32(this Stream stream, uint value)
        {
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }
    }
}
