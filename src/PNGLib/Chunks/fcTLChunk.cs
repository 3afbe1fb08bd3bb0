using System.IO;

namespace CalroVex.Utils.PNGLib.Chunks
{
    /// <summary>
    /// The frame control chunk of an APNG frame: its size, offset, delay and operations.
    /// </summary>
    public class fcTLChunk : Chunk
    {
        /// <summary>
        /// Reads the fields from a chunk of type "fcTL", whose data is 26 bytes long.
        /// </summary>
        internal fcTLChunk(Chunk chunk)
            : base(chunk, 26)
        {
            using (MemoryStream data = new MemoryStream(this.ChunkData))
            {
                // The sequence number comes first; frames are taken in file order.
                data.ReadUInt32();
                this.Width = data.ReadUInt32();
                this.Height = data.ReadUInt32();
                this.XOffset = data.ReadUInt32();
                this.YOffset = data.ReadUInt32();
                this.DelayNum = data.ReadUInt16();
                this.DelayDen = data.ReadUInt16();
                this.DisposeOp = (DisposeOps)data.ReadByte();
                this.BlendOp = (BlendOps)data.ReadByte();
            }
        }

        /// <summary>
        /// Width of the frame in pixels.
        /// </summary>
        public uint Width { get; private set; }

        /// <summary>
        /// Height of the frame in pixels.
        /// </summary>
        public uint Height { get; private set; }

        /// <summary>
        /// Position of the frame's left edge on the canvas.
        /// </summary>
        public uint XOffset { get; private set; }

        /// <summary>
        /// Position of the frame's top edge on the canvas.
        /// </summary>
        public uint YOffset { get; private set; }

        /// <summary>
        /// Numerator of the frame's delay in seconds.
        /// </summary>
        public ushort DelayNum { get; private set; }

        /// <summary>
        /// Denominator of the frame's delay in seconds; 0 stands for 100.
        /// </summary>
        public ushort DelayDen { get; private set; }

        /// <summary>
        /// What happens to the frame's region before the next frame is drawn.
        /// </summary>
        public DisposeOps DisposeOp { get; private set; }

        /// <summary>
        /// How the frame is drawn over the canvas.
        /// </summary>
        public BlendOps BlendOp { get; private set; }
    }
}
