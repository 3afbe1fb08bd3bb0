using System.Collections.Generic;
using System.IO;

namespace CalroVex.Utils
{
    /// <summary>
    /// This class reads the meta data from the standard meta data
    /// header at the start of a file.
    /// </summary>
    public class MetadataReader
    {
        /// <summary>
        /// Reads the specified filename.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>Dictionary of the metadata</returns>
        public static Dictionary<string, string> Read(string filename)
        {
            // The empty dictionary is returned when the file does not exist or lacks the expected
            // header. The caller always gets a dictionary, never null.
            Dictionary<string, string> metadata = new Dictionary<string, string>();

            if (File.Exists(filename))
            {
                try
                {
                    // The file is opened read-only, and both the stream and the reader are
                    // disposed on every path.
                    using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader reader = new BinaryReader(fs))
                        {
                            // The header is three fixed records. Each is an Int16 marker followed
                            // by a byte and an Int32 that are skipped. That is 7 bytes per record,
                            // so 21 bytes are read before the markers are checked.
                            short cv = reader.ReadInt16();
                            reader.ReadByte();
                            reader.ReadInt32();
                            short sd = reader.ReadInt16();
                            reader.ReadByte();
                            reader.ReadInt32();
                            short xd = reader.ReadInt16();
                            reader.ReadByte();
                            reader.ReadInt32();
                            // All three markers must match. Otherwise nothing is read and the
                            // result is empty.
                            if (cv == 0x2500 && sd == 0x2508 && xd == 0x2014)
                            {
                                // Each pair is two length-prefixed strings in BinaryReader format.
                                // A negative count reads nothing.
                                int numVars = reader.ReadInt32();
                                for (int i = 0; i < numVars; i++)
                                {
                                    string identifier = reader.ReadString();
                                    string value = reader.ReadString();
                                    // A repeated identifier makes Add throw. That exception, like
                                    // a truncated file, is caught below.
                                    metadata.Add(identifier, value);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // On any failure a fresh empty dictionary is returned, so pairs read before
                    // the failure are discarded.
                    return new Dictionary<string, string>();
                }
            }
            return metadata;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataReader"/> class.
        /// </summary>
        public MetadataReader()
        {
        }
    }
}
