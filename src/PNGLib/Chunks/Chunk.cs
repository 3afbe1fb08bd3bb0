using System.IO;
using System.Text;

namespace CalroVex.Utils.PNGLib.Chunks
{
    /// <summary>
    /// One PNG chunk: its type and data. The stored CRC is not checked on reading; writing
    /// computes it with <see cref="TriosCrc"/>.
    /// </summary>
    public class Chunk
    {
        /// <summary>
        /// Reads a chunk (length, type, data, CRC) from the stream.
        /// </summary>
        internal Chunk(Stream stream)
        {
            uint length = stream.ReadUInt32();
            // The PNG specification limits a chunk's length to 2^31 - 1.
            if (length > int.MaxValue)
            {
                throw new InvalidDataException(utilResources.Chunk_Chunk_Chunk_length_not_correct_);
            }

            this.ChunkType = Encoding.ASCII.GetString(stream.ReadBytes(4));
            this.ChunkData = stream.ReadBytes((int)length);
            stream.ReadUInt32();
        }

        /// <summary>
        /// Makes a chunk from its type and data.
        /// </summary>
        internal Chunk(string chunkType, byte[] chunkData)
        {
            this.ChunkType = chunkType;
            this.ChunkData = chunkData;
        }

        /// <summary>
        /// Takes over a chunk read by <see cref="Chunk(Stream)"/> whose data must have a fixed length.
        /// </summary>
        internal Chunk(Chunk chunk, int dataLength)
            : this(chunk.ChunkType, chunk.ChunkData)
        {
            if (this.ChunkData.Length != dataLength)
            {
                throw new InvalidDataException(utilResources.Chunk_Chunk_Chunk_data_length_not_correct_);
            }
        }

        /// <summary>
        /// The four-letter chunk type, such as "IHDR".
        /// </summary>
        public string ChunkType { get; private set; }

        /// <summary>
        /// The chunk's data, without its length, type and CRC.
        /// </summary>
        public byte[] ChunkData { get; private set; }

        /// <summary>
        /// Writes the chunk to the stream with its CRC-32 over the type and data.
        /// </summary>
        internal void WriteTo(Stream stream)
        {
            byte[] typeAndData = new byte[4 + this.ChunkData.Length];
            Encoding.ASCII.GetBytes(this.ChunkType, 0, 4, typeAndData, 0);
            this.ChunkData.CopyTo(typeAndData, 4);
            stream.WriteUInt32((uint)this.ChunkData.Length);
            stream.Write(typeAndData, 0, typeAndData.Length);
            stream.WriteUInt32(TriosCrc.CalculateFromBytes(typeAndData));
        }
    }
}
