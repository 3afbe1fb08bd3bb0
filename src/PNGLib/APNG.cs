using System.Collections.Generic;
using System.IO;
using System.Linq;

using CalroVex.Utils.PNGLib.Chunks;

namespace CalroVex.Utils.PNGLib
{
    /// <summary>
    /// An animated PNG file, parsed into its frames. A default image without an fcTL chunk
    /// before it is not part of the animation and gives no frame.
    /// </summary>
    public class APNG
    {
        /// <summary>
        /// The eight bytes every PNG file starts with.
        /// </summary>
        internal static readonly byte[] Signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        /// <summary>
        /// Parses the APNG file.
        /// </summary>
        /// <param name="fileName">Path of the file.</param>
        public APNG(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                this.Frames = Parse(stream);
            }
        }

        /// <summary>
        /// The animation's frames in file order.
        /// </summary>
        public Frame[] Frames { get; private set; }

        private static Frame[] Parse(Stream stream)
        {
            if (!stream.ReadBytes(Signature.Length).SequenceEqual(Signature))
            {
                throw new InvalidDataException(utilResources.APNG_APNG_File_signature_incorrect_);
            }

            Chunk ihdr = null;
            bool imageDataFound = false;
            List<Chunk> sharedChunks = new List<Chunk>();
            List<Frame> frames = new List<Frame>();
            Frame frame = null;
            while (stream.Position < stream.Length)
            {
                Chunk chunk = new Chunk(stream);
                if (ihdr == null && chunk.ChunkType != "IHDR")
                {
                    throw new InvalidDataException(utilResources.APNG_APNG_IHDR_chunk_must_located_before_any_other_chunks_);
                }

                switch (chunk.ChunkType)
                {
                    case "IHDR":
                        if (ihdr != null)
                        {
                            throw new InvalidDataException(utilResources.APNG_APNG_Only_single_IHDR_is_allowed_);
                        }

                        ihdr = new Chunk(chunk, 13);
                        break;
                    case "acTL":
                        if (imageDataFound)
                        {
                            throw new InvalidDataException(utilResources.APNG_APNG_acTL_chunk_must_located_before_any_IDAT_and_fdAT);
                        }

                        break;
                    case "fcTL":
                        if (frame != null && !frame.HasData)
                        {
                            throw new InvalidDataException(utilResources.APNG_APNG_One_frame_must_have_only_one_fcTL_chunk_);
                        }

                        frame = new Frame(ihdr, sharedChunks, new fcTLChunk(chunk));
                        frames.Add(frame);
                        break;
                    case "IDAT":
                        imageDataFound = true;
                        // Without an fcTL before it, the IDAT image is not part of the animation.
                        if (frame != null)
                        {
                            frame.AddData(chunk.ChunkData);
                        }

                        break;
                    case "fdAT":
                        imageDataFound = true;
                        if (frame == null)
                        {
                            throw new InvalidDataException(utilResources.APNG_APNG_fcTL_chunk_expected_);
                        }

                        if (chunk.ChunkData.Length < 4)
                        {
                            throw new InvalidDataException(utilResources.Chunk_Chunk_Chunk_data_length_not_correct_);
                        }

                        // The first four bytes are the sequence number.
                        frame.AddData(chunk.ChunkData.Skip(4).ToArray());
                        break;
                    case "IEND":
                        return frames.ToArray();
                    default:
                        // Chunks before the image data (PLTE, tRNS, gAMA...) go into each frame's image.
                        if (!imageDataFound)
                        {
                            sharedChunks.Add(chunk);
                        }

                        break;
                }
            }

            throw new InvalidDataException(utilResources.APNG_APNG_IEND_chunk_expected_);
        }
    }
}
