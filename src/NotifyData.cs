/*
 * Turns one notification record into a length-prefixed, checksummed byte array and back, and moves
 * such arrays over UDP or appends them to a file. Serialization always writes format version 5.
 * DeserializeFromByteArray reads the leading version byte and hands the same reader to one of five
 * per-version readers. Each reader fills the public fields in place and returns true only when the
 * byteCount field equals the array length and the stored checksum equals the recomputed one.
 * ReadDataFromFileStream walks a file of back-to-back records, cutting each one out by its
 * byteCount before deserializing it. File records carry an extra 8-byte timeOffset that network
 * records lack, so every size check takes a fromFile or toFile flag.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace CalroVex.Utils
{
    /// <summary>
    /// Fields are public and are written directly by callers and by NotifyRecord. The readers
    /// overwrite them as they go, so a deserialization that returns false can still leave some
    /// fields changed.
    /// </summary>
    public class NotifyData
    {
        // Current version is 5.  Update when stream format changes.

        private const byte Version = 5;
        // Required, stored in packet
        public UInt64 byteCount;

        // Required for header of lifetime file
        public byte notificationType;

        // Required, stored in packet
        public UInt16 notificationNumber;
        /// <summary>
        /// Written as the 16 bytes from Guid.ToByteArray and read back through the Guid byte-array
        /// constructor.
        /// </summary>
        public Guid senderID;

        // Required, stored in packet
        public long ipAddress;

        // Always include in packet transfer
        // Required, stored in packet
        public ulong messageCounter;
        /// <summary>
        /// DateTime ticks, where 10,000,000 ticks make one second. NotifyRecord fills it from
        /// DateTime.Now, and the byte-array constructor subtracts it from the current UTC ticks.
        /// </summary>
        public long timeSent { get; set; }
        public string TimeSentString
        {
            get
            {
                // The DateTime constructor throws ArgumentOutOfRangeException when timeSent is
                // negative or above DateTime.MaxValue.Ticks, and a record read from bytes can
                // carry any 64-bit value here.
                return (new DateTime(timeSent)).ToString("yy-MM-dd") + " " + (new DateTime(timeSent)).ToString("HH:mm:ss.fff");
            }
        }

        // Optional
        public string machineID;
        public string userID;
        /// <summary>
        /// Serialized only when messageID is 0; a nonzero messageID takes its place in the record.
        /// </summary>
        public string message { get; set; }
        /// <summary>
        /// Zero means no message ID. A nonzero value is written as 4 raw bytes instead of the
        /// message string.
        /// </summary>
        public uint messageID;
        /// <summary>
        /// Present only in file records, between the message part and the checksum. The byte-array
        /// constructor computes it on receipt instead.
        /// </summary>
        public Int64 timeOffset;
        // Required, not included in byte count of packets for TCP or UDP
        public bool validData;
        /// <summary>
        /// Occupies the final 4 bytes of every record and covers all bytes before them; see
        /// ComputeChecksum.
        /// </summary>
        public uint checksum;

        // NotifyData Members
        public NotifyData()
        {
            // Strings start empty rather than null, and ByteCountOptionalMembers and the
            // serializer both treat empty as absent.
            this.byteCount = 0;
            this.notificationType = 0;
            this.notificationNumber = 0;
            this.senderID = Guid.Empty;
            this.ipAddress = 0;
            this.messageCounter = 0;
            this.timeSent = 0;
            this.checksum = 0;
            this.machineID = "";
            this.userID = "";
            this.messageID = 0;
            this.message = "";
            this.timeOffset = 0;
            this.validData = false;
        }

        /// <summary>
        /// Parses a network record (fromFile false). This constructor assigns nothing itself, so
        /// fields the reader does not reach keep their language defaults: strings stay null rather
        /// than the parameterless constructor's empty strings. validData and timeOffset are set
        /// only when parsing succeeds.
        /// </summary>
        public NotifyData(Byte[] data)
        {
            if (DeserializeFromByteArray(data, false))
            {
                this.validData = true;
                // Receiver's current UTC ticks minus the sender's timeSent ticks. The value is
                // positive when timeSent is earlier.
                this.timeOffset = DateTime.UtcNow.Ticks - this.timeSent;
            }
        }

        /// <summary>
        /// Fixed size of a version 1 record with no optional part: the 52 header bytes plus the
        /// 4-byte checksum, 56 in all. Any bytes beyond this form the optional part that
        /// ReadVersionOneData reads.
        /// </summary>
        static ulong ByteCountRequiredMembersVersionOne()
        {
            ulong theByteCount = 0;
            theByteCount += 1;                  // version;
            theByteCount += 8;                  // byteCount.
            theByteCount += 1;                  // notificationType;
            theByteCount += 2;                  // notificationNumber;
            theByteCount += 16;                 // senderID;
            theByteCount += 8;                  // ipAddress;
            theByteCount += 8;                  // messageCounter;
            theByteCount += 8;                  // timeSent;
            theByteCount += 4;                  // checksum.                        Must be final 4 bytes.
            return theByteCount;
        }

        /// <summary>
        /// Version 2 adds 4 bytes to the version 1 layout, 60 in all. ReadVersionTwoData reads
        /// those 4 bytes, which follow timeSent, as the machine ID character count.
        /// </summary>
        static ulong ByteCountRequiredMembersVersionTwo()
        {
            ulong theByteCount = 0;
            theByteCount += 1;                  // version;
            theByteCount += 8;                  // byteCount.
            theByteCount += 1;                  // notificationType;
            theByteCount += 2;                  // notificationNumber;
            theByteCount += 16;                 // senderID;
            theByteCount += 8;                  // ipAddress;
            theByteCount += 8;                  // messageCounter;
            theByteCount += 8;                  // timeSent;
            theByteCount += 4;                  // messageID Length;
            theByteCount += 4;                  // checksum.                        Must be final 4 bytes.
            return theByteCount;
        }

        /// <summary>
        /// The 52 bytes that every version shares, from the version byte through timeSent, in write
        /// order. StreamDataIsValid seeks to this offset to reach the string counts.
        /// </summary>
        static ulong ByteCountHeader()
        {
            ulong theByteCount = 0;
            theByteCount += 1;                  // version;
            theByteCount += 8;                  // byteCount.
            theByteCount += 1;                  // notificationType;
            theByteCount += 2;                  // notificationNumber;
            theByteCount += 16;                 // senderID;
            theByteCount += 8;                  // ipAddress;
            theByteCount += 8;                  // messageCounter;
            theByteCount += 8;                  // timeSent; 
            return theByteCount;
        }

        /// <summary>
        /// Minimum size counted for versions 3 to 5: the 52-byte header plus three 4-byte length
        /// slots, 64 in all. There is no separate checksum slot; the serializer places the checksum
        /// in the last 4 bytes of the total that this and ByteCountOptionalMembers reserve.
        /// </summary>
        static ulong ByteCountRequiredMembers()
        {
            ulong theByteCount = ByteCountHeader();

            theByteCount += 4;                  // machineID.Length;
            theByteCount += 4;                  // userID.Length;
            theByteCount += 4;                  // message.Length;
            return theByteCount;
        }
        /// <summary>
        /// Counts two bytes per character for machineID and userID, and for message only when
        /// messageID is 0, plus 4 bytes for the messageID slot in all three branches. Example:
        /// machineID "PC1", no userID, messageID 0 and message "hello" give 6 + 4 + 10 = 20, so a
        /// network byteCount of 64 + 20 = 84.
        /// </summary>
        ulong ByteCountOptionalMembers()
        {
            ulong theByteCount = 0;

            if (!String.IsNullOrEmpty(this.machineID))
                theByteCount += (ulong)(this.machineID.Length * 2);  // machine ID
            if (!String.IsNullOrEmpty(this.userID))
                theByteCount += (ulong)(this.userID.Length * 2);      // userID

            if (this.messageID != 0)
            {
                theByteCount += 4;            // messageID
            }
            else
            {
                if (!String.IsNullOrEmpty(this.message))
                {
                    theByteCount += 4;            // messageID

                    theByteCount += (ulong)(this.message.Length * 2);    // message
                }
                else
                {
                    theByteCount += 4;            // messageID
                }
            }
            return theByteCount;
        }

        /// <summary>
        /// Adds each byte plus its index over the first bytes entries of the array, and the 32-bit
        /// sum wraps in an unchecked context. For the bytes 5, 0, 2 the result is (5+0) + (0+1) +
        /// (2+2) = 10. Passing more bytes than the array holds throws IndexOutOfRangeException.
        /// </summary>
        uint ComputeChecksum(byte[] flatData, ulong bytes)
        {
            uint checkSumValue = 0;
            for (ulong i = 0; i < bytes; i++)
                checkSumValue += (uint)(flatData[i] + i);
            return checkSumValue;
        }

        // True if the stream still holds the given number of two byte characters.
        private static bool CharactersRemain(BinaryReader reader, uint characterCount)
        {
            // Casting to long before doubling keeps a count near uint.MaxValue from wrapping. For
            // example, a count of 10 needs at least 20 bytes left.
            return (long)characterCount * 2 <= reader.BaseStream.Length - reader.BaseStream.Position;
        }

        // Return value is ValidData.  Verifies checksum is the same as computed upon sending of data.
        bool ReadVersionOneData(BinaryReader reader, byte[] data, bool fromFile)
        {
            bool validData = false;
            this.byteCount = reader.ReadUInt64();

            // A length that disagrees with the array rejects the record at once, with only
            // byteCount changed.
            if ((long)this.byteCount == data.Length)
            {
                this.notificationType = reader.ReadByte();
                this.notificationNumber = reader.ReadUInt16();
                byte[] guidAsBytes = reader.ReadBytes(16);
                this.senderID = new Guid(guidAsBytes);
                this.ipAddress = reader.ReadInt64();
                this.messageCounter = reader.ReadUInt64();
                this.timeSent = reader.ReadInt64();

                // byteCountCheck is 56, or 64 in a file record. Anything beyond it is either a
                // messageID, when exactly 4 bytes are extra, or a message character count followed
                // by two bytes per character.
                ulong byteCountCheck = ByteCountRequiredMembersVersionOne();

                if (fromFile)
                    byteCountCheck += 8;        // timeOffset

                if (this.byteCount > byteCountCheck)
                {
                    if (this.byteCount - byteCountCheck == 4)
                    {
                        // Message ID
                        this.messageID = reader.ReadUInt32();
                    }
                    else
                    {
                        // Byte Count includes timeOffset in case saved in a file.
                        uint stringLength = reader.ReadUInt32();
                        // A count larger than the bytes left returns false before any character is
                        // read.
                        if (!CharactersRemain(reader, stringLength))
                            return false;
                        this.message = "";
                        for (uint i = 0; i < stringLength; i++)
                        {
                            // Each character is one little-endian UInt16 code unit, so a surrogate
                            // pair arrives as two characters.
                            char nextChar = (char)reader.ReadUInt16();
                            this.message += nextChar;
                        }
                    }
                }
                // File records put the 8-byte timeOffset after the optional part and before the
                // checksum.
                if (fromFile)
                    this.timeOffset = reader.ReadInt64();

                // Read at the current position rather than from the end of the array. The
                // recomputed value always covers everything except the last 4 bytes of data.
                this.checksum = reader.ReadUInt32();
                uint checksumCheck = ComputeChecksum(data, (ulong)(data.Length - 4));
                if (this.checksum == checksumCheck)
                    validData = true;
            }
            return validData;
        }

        // Return value is ValidData.  Verifies checksum is the same as computed upon sending of data.
        bool ReadVersionTwoData(BinaryReader reader, byte[] data, bool fromFile)
        {
            bool validData = false;
            this.byteCount = reader.ReadUInt64();

            if ((long)this.byteCount == data.Length)
            {
                this.notificationType = reader.ReadByte();
                this.notificationNumber = reader.ReadUInt16();
                byte[] guidAsBytes = reader.ReadBytes(16);
                this.senderID = new Guid(guidAsBytes);
                this.ipAddress = reader.ReadInt64();
                this.messageCounter = reader.ReadUInt64();
                this.timeSent = reader.ReadInt64();

                // Machine ID length is always read
                uint stringLength = reader.ReadUInt32();

                // byteCountCheck is 60, or 68 in a file record. The machine ID count read above is
                // used only when the record is longer than that.
                ulong byteCountCheck = ByteCountRequiredMembersVersionTwo();

                if (fromFile)
                    byteCountCheck += 8;        // timeOffset

                if (this.byteCount > byteCountCheck)
                {
                    if (!CharactersRemain(reader, stringLength))
                        return false;
                    this.machineID = "";
                    for (uint i = 0; i < stringLength; i++)
                    {
                        char nextChar = (char)reader.ReadUInt16();
                        this.machineID += nextChar;
                    }

                    // The difference also counts the machine ID characters, so messageID is read
                    // only when the machine ID is empty and exactly 4 bytes remain. A 2-character
                    // machine ID plus 4 more bytes gives 8, which takes the message path.
                    if (this.byteCount - byteCountCheck == 4)
                    {
                        // Message ID
                        this.messageID = reader.ReadUInt32();
                    }
                    else
                    {
                        // Byte Count includes timeOffset in case saved in a file.
                        stringLength = reader.ReadUInt32();
                        if (!CharactersRemain(reader, stringLength))
                            return false;
                        this.message = "";
                        for (uint i = 0; i < stringLength; i++)
                        {
                            char nextChar = (char)reader.ReadUInt16();
                            this.message += nextChar;
                        }
                    }
                }
                if (fromFile)
                    this.timeOffset = reader.ReadInt64();

                this.checksum = reader.ReadUInt32();
                uint checksumCheck = ComputeChecksum(data, (ulong)(data.Length - 4));
                if (this.checksum == checksumCheck)
                    validData = true;
            }
            return validData;
        }

        /// <summary>
        /// Checks the version 3 and 4 layout using lengths alone: the array length must equal the
        /// byteCount field, and the string counts at offsets 52 and 56 must fit inside the array.
        /// It expects the reader just past the version byte and leaves the position wherever its
        /// last check stopped, so callers seek back before reading fields. Example: a record with
        /// no strings and a messageID is 68 bytes long. After the counts the position is 60, the
        /// messageID takes 4 and the checksum 4, and 60 + 4 + 4 = 68 passes.
        /// </summary>
        bool StreamDataIsValid(BinaryReader reader, bool fromFile)
        {
            // More than 64 bytes is also enough for the reads at offset 1 and at offsets 52 to 59
            // below.
            bool retValue = reader.BaseStream.Length > (long)ByteCountRequiredMembers();
            // Can't use this.byteCount since it has not yet been read in.
            if (retValue == true)
            {
                ulong currentByteCount = reader.ReadUInt64();
                retValue = reader.BaseStream.Length == (long)currentByteCount;
                if (retValue == true)
                {
                    // Seek past the header to get the number of characters for machine ID and user ID.

                    reader.BaseStream.Position = (long)ByteCountHeader();
                    // Offsets 52 and 56 hold the machine ID and user ID character counts in the
                    // version 3 and 4 layouts.
                    uint machineIDCharacterCount = reader.ReadUInt32();
                    uint userIDCharacterCount = reader.ReadUInt32();

                    ulong byteCountCheck = ByteCountRequiredMembers();
                    if (fromFile)
                        byteCountCheck += 8;        // timeOffset

                    // A record no longer than the check passes once its length matches byteCount,
                    // and the string counts are not examined.
                    if (currentByteCount > byteCountCheck)
                    {
                        long machineIDUserIDCharCount = ((long)machineIDCharacterCount + (long)userIDCharacterCount) * 2;
                        // The string bytes must end before the stream does, leaving room for the
                        // message part and checksum.
                        retValue = reader.BaseStream.Length > (reader.BaseStream.Position + machineIDUserIDCharCount);
                        if (retValue == true)
                        {
                            reader.BaseStream.Position += machineIDUserIDCharCount;
                            // message ID is an int, otherwise the message length and message are stored
                            ulong messageCharCount = 4;
                            if ((currentByteCount - byteCountCheck) != 4)
                            {
                                if (reader.BaseStream.Length - reader.BaseStream.Position < 4)
                                    return false;
                                // The stored count is in characters, so doubling it gives bytes.
                                // The 4 bytes of the count itself were already consumed by the
                                // read.
                                messageCharCount = (ulong)reader.ReadUInt32() * 2;
                            }

                            // The 4 is the checksum; a file record adds 8 for timeOffset.
                            ulong timeOffsetCount = 4;      // checksum

                            if (fromFile)
                                timeOffsetCount += 8;

                            retValue = reader.BaseStream.Length == (reader.BaseStream.Position + (long)messageCharCount + (long)timeOffsetCount);  // add timeOffset or checksum to messageID or message
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Parses the layout where counts for machineID and userID follow timeSent, then the UTF-16
        /// characters of each, then a messageID or counted message, the file-only timeOffset and
        /// the checksum. These loops do not check remaining length themselves; StreamDataIsValid
        /// runs first. A read that still runs past the end throws EndOfStreamException, which
        /// DeserializeFromByteArray turns into false.
        /// </summary>
        bool ReadVersionThreeData(BinaryReader reader, byte[] data, bool fromFile)
        {
            bool validData = false;
            // The reader sits at offset 1 after the version byte, which is where StreamDataIsValid
            // expects to find byteCount.
            if (StreamDataIsValid(reader, fromFile) == true)
            {
                reader.BaseStream.Seek(1, SeekOrigin.Begin);    // skip past the version number Byte

                this.byteCount = reader.ReadUInt64();
                if ((long)this.byteCount == data.Length)
                {
                    this.notificationType = reader.ReadByte();
                    this.notificationNumber = reader.ReadUInt16();
                    byte[] guidAsBytes = reader.ReadBytes(16);
                    this.senderID = new Guid(guidAsBytes);
                    this.ipAddress = reader.ReadInt64();
                    this.messageCounter = reader.ReadUInt64();
                    this.timeSent = reader.ReadInt64();
                    // Unlike version 2, both counts sit together at offsets 52 and 56, ahead of
                    // either string.
                    uint machineIDCharacterCount = reader.ReadUInt32();
                    uint userIDCharacterCount = reader.ReadUInt32();

                    ulong byteCountCheck = ByteCountRequiredMembers();
                    if (fromFile)
                        byteCountCheck += 8;        // timeOffset

                    if (this.byteCount > byteCountCheck)
                    {
                        this.machineID = "";
                        for (uint i = 0; i < machineIDCharacterCount; i++)
                        {
                            char nextChar = (char)reader.ReadUInt16();
                            this.machineID += nextChar;
                        }

                        this.userID = "";
                        for (uint i = 0; i < userIDCharacterCount; i++)
                        {
                            char nextChar = (char)reader.ReadUInt16();
                            this.userID += nextChar;
                        }

                        // The difference includes both strings' bytes, so messageID is read only
                        // when both strings are empty and exactly 4 bytes remain.
                        if ((this.byteCount - byteCountCheck) == 4)
                        {
                            // Message ID
                            this.messageID = reader.ReadUInt32();
                        }
                        else
                        {
                            uint stringLength = reader.ReadUInt32();
                            this.message = "";
                            for (uint i = 0; i < stringLength; i++)
                            {
                                char nextChar = (char)reader.ReadUInt16();
                                this.message += nextChar;
                            }
                        }
                    }
                    if (fromFile)
                        this.timeOffset = reader.ReadInt64();
                    this.checksum = reader.ReadUInt32();
                    uint checksumCheck = ComputeChecksum(data, (ulong)(data.Length - 4));
                    if (this.checksum == checksumCheck)
                        validData = true;
                }
            }
            return validData;
        }

        /// <summary>
        /// Same layout and steps as ReadVersionThreeData. The only difference is the version byte,
        /// and DeserializeFromByteArray increments notificationType for version 3 but not for
        /// version 4.
        /// </summary>
        bool ReadVersionFourData(BinaryReader reader, byte[] data, bool fromFile)
        {
            bool validData = false;
            if (StreamDataIsValid(reader, fromFile) == true)
            {
                reader.BaseStream.Seek(1, SeekOrigin.Begin);    // skip past the version number Byte

                this.byteCount = reader.ReadUInt64();
                if ((long)this.byteCount == data.Length)
                {
                    this.notificationType = reader.ReadByte();
                    this.notificationNumber = reader.ReadUInt16();
                    byte[] guidAsBytes = reader.ReadBytes(16);
                    this.senderID = new Guid(guidAsBytes);
                    this.ipAddress = reader.ReadInt64();
                    
                    this.messageCounter = reader.ReadUInt64();
                    this.timeSent = reader.ReadInt64();
                    uint machineIDCharacterCount = reader.ReadUInt32();
                    uint userIDCharacterCount = reader.ReadUInt32();

                    ulong byteCountCheck = ByteCountRequiredMembers();
                    if (fromFile)
                        byteCountCheck += 8;        // timeOffset

                    if (this.byteCount > byteCountCheck)
                    {
                        this.machineID = "";
                        for (uint i = 0; i < machineIDCharacterCount; i++)
                        {
                            char nextChar = (char)reader.ReadUInt16();
                            this.machineID += nextChar;
                        }

                        this.userID = "";
                        for (uint i = 0; i < userIDCharacterCount; i++)
                        {
                            char nextChar = (char)reader.ReadUInt16();
                            this.userID += nextChar;
                        }

                        if ((this.byteCount - byteCountCheck) == 4)
                        {
                            // Message ID
                            this.messageID = reader.ReadUInt32();
                        }
                        else
                        {
                            uint stringLength = reader.ReadUInt32();
                            this.message = "";
                            for (uint i = 0; i < stringLength; i++)
                            {
                                char nextChar = (char)reader.ReadUInt16();
                                this.message += nextChar;
                            }
                        }
                    }
                    if (fromFile)
                        this.timeOffset = reader.ReadInt64();

                    this.checksum = reader.ReadUInt32();
                    uint checksumCheck = ComputeChecksum(data, (ulong)(data.Length - 4));
                    if (this.checksum == checksumCheck)
                        validData = true;
                }
            }
            return validData;
        }

        /// <summary>
        /// Reads the version 5 layout, whose strings are BinaryWriter strings: a 7-bit-encoded byte
        /// length, then UTF-8 bytes. It does not call StreamDataIsValid; instead it catches every
        /// exception and returns false.
        /// </summary>
        bool ReadCurrentVersionData(BinaryReader reader, byte[] data, bool fromFile)
        {
            bool validData = false;
            try
            {
                reader.BaseStream.Seek(1, SeekOrigin.Begin);    // skip past the version number Byte

                this.byteCount = reader.ReadUInt64();
                if ((long)this.byteCount == data.Length)
                {
                    this.notificationType = reader.ReadByte();
                    this.notificationNumber = reader.ReadUInt16();
                    byte[] guidAsBytes = reader.ReadBytes(16);
                    this.senderID = new Guid(guidAsBytes);
                    this.ipAddress = reader.ReadInt64();
                    
                    this.messageCounter = reader.ReadUInt64();
                    this.timeSent = reader.ReadInt64();
    
                    ulong byteCountCheck = ByteCountRequiredMembers();
                    if (fromFile)
                        byteCountCheck += 8;        // timeOffset

                    if (this.byteCount > byteCountCheck)
                    {
                        // ReadString reads the length prefix and then that many UTF-8 bytes. A
                        // malformed prefix throws FormatException and a short array throws
                        // EndOfStreamException, and the catch below handles both.
                        this.machineID = reader.ReadString();
                        this.userID = reader.ReadString();

                        // byteCountCheck is 64, or 72 in a file record, and the difference
                        // includes the counted string bytes. A network record with messageID 7 and
                        // no strings has byteCount 68 and takes the messageID branch, while
                        // message "hi" with messageID 0 gives 72 and reads a string.
                        if ((this.byteCount - byteCountCheck) == 4)
                        {
                            // Message ID
                            this.messageID = reader.ReadUInt32();
                        }
                        else
                        {
                            this.message = reader.ReadString();
                        }
                    }
                    if (fromFile)
                        this.timeOffset = reader.ReadInt64();

                    // Strings shorter than their counted two bytes per character leave zeros
                    // before the checksum, which is always the final 4 bytes.
                    reader.BaseStream.Seek(-4, SeekOrigin.End);
                    this.checksum = reader.ReadUInt32();
                    uint checksumCheck = ComputeChecksum(data, (ulong)(data.Length - 4));
                    if (this.checksum == checksumCheck)
                        validData = true;
                }
            }
            catch (Exception)
            {
            }
            return validData;
        }


        // Return value is ValidData.  Verifies checksum is the same as computed upon sending of data.
        public bool DeserializeFromByteArray(byte[] data, bool fromFile)
        {
            bool validData = false;

            // A null array throws from the MemoryStream constructor here, outside the try, so the
            // exception reaches the caller.
            MemoryStream stream = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(stream);

            try
            {
                // An empty array throws EndOfStreamException here, and the method returns false.
                byte version = reader.ReadByte();

                // A version other than 1 to 5 matches no branch, reads nothing and returns false.
                if (version == 1)
                {
                    validData = ReadVersionOneData(reader, data, fromFile);
                }
                else if (version == 2)
                {
                    validData = ReadVersionTwoData(reader, data, fromFile);
                }
                else if (version == 3)
                {
                    validData = ReadVersionThreeData(reader, data, fromFile);
                }
                else if (version == 4)
                {
                    validData = ReadVersionFourData(reader, data, fromFile);
                }
                else if (version == 5)
                {
                    validData = ReadCurrentVersionData(reader, data, fromFile);
                }
                //Patch read for any older versions that didn't have 2.09 include a type of notification that was promoted to fix a mismatch that caused asserts
                if (version < 4)
                {
                    // Runs whenever no exception escaped the read, whether the read returned true
                    // or false, and also for version 0, which reads nothing. The byte wraps from
                    // 255 to 0.
                    this.notificationType++;
                }
            }
            catch (EndOfStreamException)
            {
                // The version 1 to 4 readers let exceptions through. EndOfStreamException comes
                // from a read past the end, and ArgumentException from errors such as the Guid
                // constructor getting fewer than 16 bytes. Other exception types reach the caller.
                validData = false;
            }
            catch (ArgumentException)
            {
                validData = false;
            }
            return validData;
        }

        /// <summary>
        /// Sizes the array from the counted sizes, writes the header and then the strings with
        /// BinaryWriter, and finally puts the checksum in the last 4 bytes. Empty machineID and
        /// userID are skipped entirely. The message part is a 4-byte messageID when that is
        /// nonzero, otherwise the message string, otherwise an empty string. Calling it also
        /// updates this.byteCount and this.checksum.
        /// </summary>
        public byte[] SerializeDataToByteArray(bool toFile)
        {
            // Compute size of byte array needed to hold the data
            this.byteCount = ByteCountRequiredMembers() + ByteCountOptionalMembers();
            if (toFile)
                this.byteCount += 8;                // timeOffset

            // Example: with no strings and messageID 0 the array is 68 bytes. The writer fills 53
            // of them (the header plus a one-byte empty string), bytes 53 to 63 stay zero, and the
            // checksum takes bytes 64 to 67.
            byte[] data = new byte[this.byteCount];

            // Fill with the real data
            MemoryStream stream = new MemoryStream(data);
            // The MemoryStream wraps the fixed array and cannot grow, so a write past its end
            // throws NotSupportedException.
            BinaryWriter writer = new BinaryWriter(stream);

            writer.Write(Version);
            writer.Write(this.byteCount);
            writer.Write(notificationType);
            writer.Write(notificationNumber);
            writer.Write(senderID.ToByteArray());
            writer.Write(ipAddress);
            writer.Write(messageCounter);
            writer.Write(timeSent);

        //Switched to these patterns to prevent reading in a string of length zero which started to cause asserts when sent from 2.09 and received by 2.08
            if (!string.IsNullOrEmpty(this.machineID))
            {
                // BinaryWriter writes a 7-bit-encoded byte length and then UTF-8 bytes. ASCII text
                // therefore takes one byte per character plus the prefix, against the two per
                // character that byteCount reserves.
                writer.Write(this.machineID);
            }
            if (!string.IsNullOrEmpty(this.userID))
            {
                writer.Write(this.userID);
            }
            if (this.messageID != 0)
            {
                // Four raw little-endian bytes, with no length prefix.
                writer.Write(this.messageID);
            }
            else if (!string.IsNullOrEmpty(this.message))
            {
                writer.Write(this.message);
            }
            else
            {
                // A single zero byte, which is the encoded length of an empty string.
                writer.Write("");
            }

            // Only file records carry timeOffset. It follows the message, and readers add 8 bytes
            // for it when fromFile is true.
            if (toFile)
                writer.Write(timeOffset);

            // This runs after every other field is written, because the checksum covers all bytes
            // before the final 4. The checksum is then written into those final 4 bytes; fields
            // that already reach into them fail like a write past the array.
            this.checksum = ComputeChecksum(data, this.byteCount - 4);
            if (stream.Position > (long)this.byteCount - 4)
                throw new NotSupportedException();
            stream.Position = (long)this.byteCount - 4;
            writer.Write(this.checksum);
            return data;
        }

        // Return value is true if no Exception.  Exceptions are not returned to the caller.
        public bool SendData(IPAddress toAddress, int port)
        {
            bool sentValue = false;
            try
            {
                using (UdpClient theClient = new UdpClient())
                {
                    IPEndPoint theEndPoint = new IPEndPoint(toAddress, port);
                    // toFile false leaves timeOffset out, which matches the fromFile false used by
                    // the byte-array constructor.
                    Byte[] data = SerializeDataToByteArray(false);
                    if (data != null)
                        if (theClient.Send(data, data.Length, theEndPoint) == data.Length)
                            sentValue = true;
                    theClient.Close();
                }
            }
            catch (Exception)
            {
            }
            return sentValue;
        }

        // Return value is true if no Exception.  Exceptions are not returned to the caller.
        // Append to the end of the file requested
        public bool SaveData(string fileName)
        {
            bool savedValue = false;
            // Convert data to array of bytes
            // Open the file
            // Write the byte array to the file
            // Close the file.
            try
            {
                // toFile true adds the 8-byte timeOffset, so these records parse only with
                // fromFile true.
                byte[] data = SerializeDataToByteArray(true);
                if (data != null)
                {
                    // FileMode.Append creates a missing file and writes at its end, so records sit
                    // back to back for ReadDataFromFileStream. FileShare.ReadWrite lets other
                    // handles read or write the file meanwhile.
                    using (Stream oStream = new FileStream(fileName, FileMode.Append,
                       FileAccess.Write, FileShare.ReadWrite))
                    {
                        oStream.Write(data, 0, data.Length);
                        savedValue = true;
                    }

                }
            }
            catch (Exception)
            {
            }

            return savedValue;
        }

        // Returns true if a valid record was read from the stream.
        public bool ReadDataFromFileStream(Stream stream)
        {
            // A null stream returns false.
            bool moreData = false;
            if (stream != null)
            {
                // Byte Count must match length of data read in
                long position = stream.Position;

                BinaryReader reader = new BinaryReader(stream);
                // At the end of the stream ReadByte throws EndOfStreamException, which is not
                // caught here. A loop over a file therefore sees an exception rather than false at
                // the end.
                byte version = reader.ReadByte();

                // The version branches differ only in the minimum size they accept: 56 for version
                // 1, 60 for version 2, and 64 for versions 3 to 5. An unknown version returns
                // false with the stream one byte past the record start.
                if (version == 1)
                {
                    ulong byteCount = reader.ReadUInt64();
                    // A count below the minimum returns false with the stream left 9 bytes past
                    // the record start.
                    if (!(byteCount < ByteCountRequiredMembersVersionOne()))
                    {
                        // Rewinds to the version byte, so the cut-out array starts with it as
                        // DeserializeFromByteArray expects.
                        stream.Position = position;
                        // A zero count, or one larger than the bytes left, returns false with the
                        // stream back at the record start.
                        if ((byteCount > 0) && (byteCount <= (ulong)(stream.Length - position)))
                        {
                            byte[] data = new byte[byteCount];
                            stream.Read(data, 0, (int)byteCount);
                            // The stream now sits after the bytes just read, so the next call
                            // starts on the following record. False here means this record failed
                            // its checks, not that the file ended.
                            moreData = DeserializeFromByteArray(data, true);
                        }
                    }
                }
                else if (version == 2)
                {
                    ulong byteCount = reader.ReadUInt64();
                    if (!(byteCount < ByteCountRequiredMembersVersionTwo()))
                    {
                        stream.Position = position;
                        if ((byteCount > 0) && (byteCount <= (ulong)(stream.Length - position)))
                        {
                            byte[] data = new byte[byteCount];
                            stream.Read(data, 0, (int)byteCount);
                            moreData = DeserializeFromByteArray(data, true);
                        }
                    }
                }
                else if (version == 3)
                {
                    ulong byteCount = reader.ReadUInt64();
                    if (!(byteCount < ByteCountRequiredMembers()))
                    {
                        stream.Position = position;
                        if ((byteCount > 0) && (byteCount <= (ulong)(stream.Length - position)))
                        {
                            byte[] data = new byte[byteCount];
                            stream.Read(data, 0, (int)byteCount);
                            moreData = DeserializeFromByteArray(data, true);
                        }
                    }
                }
                else if (version == 4)
                {
                    ulong byteCount = reader.ReadUInt64();
                    if (!(byteCount < ByteCountRequiredMembers()))
                    {
                        stream.Position = position;
                        if ((byteCount > 0) && (byteCount <= (ulong)(stream.Length - position)))
                        {
                            byte[] data = new byte[byteCount];
                            stream.Read(data, 0, (int)byteCount);
                            moreData = DeserializeFromByteArray(data, true);
                        }
                    }
                }
                else if (version == 5)
                {
                    ulong byteCount = reader.ReadUInt64();
                    if (!(byteCount < ByteCountRequiredMembers()))
                    {
                        stream.Position = position;
                        if ((byteCount > 0) && (byteCount <= (ulong)(stream.Length - position)))
                        {
                            byte[] data = new byte[byteCount];
                            stream.Read(data, 0, (int)byteCount);
                            moreData = DeserializeFromByteArray(data, true);
                        }
                    }
                }
            }

            return moreData;
        }
    }
}
