using System.Collections.Generic;
using System.Drawing;
using System.IO;

using CalroVex.Utils.PNGLib.Chunks;

namespace CalroVex.Utils.PNGLib
{
    /// <summary>
    /// One frame of an APNG: its frame control chunk and its image data.
    /// </summary>
    public class Frame
    {
        private readonly Chunk _ihdr;
        private readonly List<Chunk> _sharedChunks;
        private readonly List<byte[]> _imageData = new List<byte[]>();

        /// <summary>
        /// Makes a frame that shares the file's IHDR and the chunks before its first image data
        /// (such as PLTE and tRNS).
        /// </summary>
        internal Frame(Chunk ihdr, List<Chunk> sharedChunks, fcTLChunk fcTL)
        {
            this._ihdr = ihdr;
            this._sharedChunks = sharedChunks;
            this.fcTLChunk = fcTL;
        }

        /// <summary>
        /// The frame's control chunk.
        /// </summary>
        public fcTLChunk fcTLChunk { get; private set; }

        /// <summary>
        /// The frame's delay in hundredths of a second (delay_num / delay_den seconds, a
        /// delay_den of 0 meaning 100), never less than 1.
        /// </summary>
        public int MillisecondDelayTime
        {
            get
            {
                int den = this.fcTLChunk.DelayDen == 0 ? 100 : this.fcTLChunk.DelayDen;
                return System.Math.Max(1, this.fcTLChunk.DelayNum * 100 / den);
            }
        }

        /// <summary>
        /// True once the frame has image data.
        /// </summary>
        internal bool HasData
        {
            get { return this._imageData.Count != 0; }
        }

        /// <summary>
        /// Adds the data of an IDAT chunk, or of an fdAT chunk without its sequence number.
        /// </summary>
        internal void AddData(byte[] data)
        {
            this._imageData.Add(data);
        }

        /// <summary>
        /// Builds the frame as a standalone PNG image of the frame's width and height.
        /// </summary>
        /// <returns>The frame's image.</returns>
        public Image GetImage()
        {
            MemoryStream png = new MemoryStream();
            png.Write(APNG.Signature, 0, APNG.Signature.Length);
            byte[] header = (byte[])this._ihdr.ChunkData.Clone();
            using (MemoryStream size = new MemoryStream())
            {
                size.WriteUInt32(this.fcTLChunk.Width);
                size.WriteUInt32(this.fcTLChunk.Height);
                size.ToArray().CopyTo(header, 0);
            }

            new Chunk("IHDR", header).WriteTo(png);
            foreach (Chunk chunk in this._sharedChunks)
            {
                chunk.WriteTo(png);
            }

            foreach (byte[] data in this._imageData)
            {
                new Chunk("IDAT", data).WriteTo(png);
            }

            new Chunk("IEND", new byte[0]).WriteTo(png);
            png.Position = 0;
            // The stream stays open for the life of the image, as Image.FromStream requires.
            return Image.FromStream(png);
        }
    }
}
