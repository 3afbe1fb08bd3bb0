/*
 * Writes, reads and checks customer key files and the 20-character keys inside them. ValidKey
 * accepts a key only if every character is in Ktable, it decodes and checksums against the
 * customer name and PO, it has not expired, and no key file in the folder already holds it.
 * Decrypt holds the shared decoding path. String20ToBytes11 unpacks the characters into 11 bytes,
 * MakeJabber derives a mask from "name|PO", and WalkingXor folds that mask into the bytes.
 * GetKeyFromFile runs a stored file through ReadKeyFile and the same Decrypt, returning the expiry
 * and the first 8 decoded bytes.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using System.Linq;

namespace CalroVex.Utils
{
    public class Zuul
    {
        #region Public Enums

        /// <summary>
        /// ValidKey returns the last stage it reached, so InvalidExpired means the key decoded and
        /// passed its checksum but its month had passed.
        /// </summary>
        public enum ValidationResult
        {
            Valid,
            InvalidParameters,
            InvalidKey,
            InvalidDecypher,
            InvalidExpired,
            InvalidKeyExists
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false for any exception, including a null customerName or an I/O error, because
        /// the catch swallows everything. The file name is a cleaned form of the name, but the Name
        /// element keeps the raw customerName.
        /// </summary>
        public static bool WriteKeyToFile(string customerName, string customerPO, string key, string keyPath)
        {
            bool retValue = false;

            try
            {
                // first make a valid file name that corresponds to the company name
                string name = customerName.Trim();
                // get a list of all of the bad path names, since customers can emter dumb company names
                foreach (char invalidChar in Path.GetInvalidFileNameChars())
                    if (name.Contains(invalidChar))
                        name = name.Replace(invalidChar.ToString(), "");
                // clean up name
                name = name.Trim();
                // A name made only of invalid file-name characters ends up empty, so a fixed
                // fallback name is used.
                if (string.IsNullOrEmpty(name))
                    name = @"CompanyKeyFile";

                // now check to see if the file already exists.
                // if so then find a valid name that is not being used.
                if (File.Exists(System.IO.Path.Combine(keyPath, name + TAKeyFileExtension)))
                {
                    bool foundname = false;
                    // Suffixes 1 to 99 are probed in order, so if Acme.TAKey and Acme1.TAKey
                    // exist, the file becomes Acme2.TAKey. After 99 taken names a GUID is appended
                    // instead.
                    for (int i = 1; i < 100; i++)
                    {
                        if (!File.Exists(System.IO.Path.Combine(keyPath, name + i.ToString() + TAKeyFileExtension)))
                        {
                            name += i.ToString();
                            foundname = true;
                            break;
                        }
                    }
                    if (!foundname)
                        name += Guid.NewGuid().ToString();
                }

                // XmlWriter.Create does not create folders, so the directory must exist first.
                if (!Directory.Exists(keyPath))
                    Directory.CreateDirectory(keyPath);

                using (XmlWriter writer = XmlWriter.Create(System.IO.Path.Combine(keyPath, name + TAKeyFileExtension)))
                {
                    // Write XML data.
                    writer.WriteStartDocument();
                    // ReadKeyFile finds these elements by local name only, so the two wrapping
                    // elements are not checked when reading.
                    writer.WriteStartElement(@"TRIOSKEYFILE");
                    writer.WriteStartElement(@"TAKEY");
                    writer.WriteElementString(@"Name", customerName);
                    writer.WriteElementString(@"PO", customerPO);
                    writer.WriteElementString(@"KEY", key);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }

                retValue = true;
            }
            catch 
            { }

            return retValue;
        }

        public static Zuul.ValidationResult ValidKey(string customerName, string customerPO, string key, string keyPath)
        {
            Zuul.ValidationResult eValue = ValidationResult.InvalidParameters;

            if (!string.IsNullOrEmpty(customerName) && !string.IsNullOrEmpty(customerPO))
            {
                // A key written in dash-separated groups is checked as its bare characters, which
                // must number exactly 20.
                key = key.Replace("-", "");
                eValue = ValidationResult.InvalidKey;
                if (key.Length == 20)
                {
                    // validate that the key only consists of valid characters
                    bool keyValid = true;
                    // Upper-casing lets lower-case input match the upper-case table.
                    string tmpKey = key.ToUpper();

                    for (int i = 0; i < tmpKey.Length; i++)
                    {
                        char c = tmpKey[i];

                        if (!Ktable.Contains(c))
                        {
                            keyValid = false;
                            break;
                        }
                    }

                    // if key is valid then validate the key
                    if (keyValid)
                    {
                        eValue = ValidationResult.InvalidDecypher;

                        int month;
                        int year;
                        byte[] flags;

                        // Name and PO are joined with '|' as the decoding seed, the same way
                        // GetKeyFromFile joins them, so a key decodes only for the pair it was
                        // made for.
                        if (Decrypt(customerName + '|' + customerPO, key, out month, out year, out flags))
                        {
                            eValue = ValidationResult.InvalidExpired;
                            // A year of -1 means no expiry. Otherwise the key passes only while
                            // the first day of the decoded month is still ahead of now, so it
                            // fails once that month begins.
                            if ((year == -1) || (new DateTime(year + 2009, month, 1) >= DateTime.Now))
                            {
                                eValue = ValidationResult.InvalidKeyExists;

                                // Reads every key file in keyPath, so a malformed XML file there
                                // surfaces as an exception from ValidKey.
                                if (!FileDataExistsInFile(key, keyPath))
                                {
                                    eValue = ValidationResult.Valid;
                                }
                            }
                        }
                    }
                }
            }

            return eValue;
        }

        /// <summary>
        /// Returns false with the default outputs if the file is missing, is unreadable, lacks a
        /// field or fails decoding, because all exceptions are caught.
        /// </summary>
        public static bool GetKeyFromFile(string fileName, out string companyName, out DateTime expirationDate, out long key)
        {
            bool retValue = false;
            expirationDate = new DateTime(1966,1,1);
            key = 0;
            companyName = "";

            try
            {
                string companyPO;
                string inKey;

                if(ReadKeyFile(fileName, out companyName, out companyPO, out inKey))
                {
                    int month;
                    int year;
                    byte[] flags;
                    if (Decrypt(companyName + '|' + companyPO, inKey, out month, out year, out flags))
                    {
                        expirationDate = year == -1 ? new DateTime(2100, 1, 1) : new DateTime(year + 2009, month, 1);
                        // The first 8 decoded bytes become one Int64 in the machine's byte order.
                        key = BitConverter.ToInt64(flags, 0);
                        retValue = true;
                    }
                }
            }
            catch {}

            return retValue;
        }

        /// <summary>
        /// Same as the overload above, with the company name discarded.
        /// </summary>
        public static bool GetKeyFromFile(string fileName, out DateTime expirationDate, out long key)
        {
            string companyName;
            return GetKeyFromFile(fileName, out companyName, out expirationDate, out key);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The stored key has only its dashes removed before comparison, which is exact and
        /// case-sensitive against the caller's already dash-free key. Files for which ReadKeyFile
        /// returns false are skipped.
        /// </summary>
        private static bool FileDataExistsInFile(string key, string keyPath)
        {
            bool retValue = false;
            // inside the key file there could be a junk file that we need to ignore, 
            // but only one key file needs to be in there
            if (Directory.Exists(keyPath))
            {
                string[] keyFiles = Directory.GetFiles(keyPath, "*" + TAKeyFileExtension);
                if (keyFiles.Length > 0)
                {
                    foreach (string file in keyFiles)
                    {
                        string value1;
                        string value2;
                        string inKey;

                        if (ReadKeyFile(file, out value1, out value2, out inKey))
                        {
                            if (key == inKey.Replace("-", ""))
                            {
                                retValue = true;
                                break;
                            }
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Takes the content of any element named Name, PO or KEY at any depth, and a later one
        /// overwrites an earlier one. Returns true only when all three are non-empty. XML and file
        /// errors are not caught here.
        /// </summary>
        public static bool ReadKeyFile(string fileName, out string companyName, out string companyPO, out string key)
        {
            bool retValue = false;
            companyName = "";
            companyPO = "";
            key = "";

            XmlReaderSettings settings = new XmlReaderSettings();

            // Setup the XmlNameTable and XmlNamespaceManager.
            NameTable table = new NameTable();
            object nameCompany = table.Add(@"Name");
            object namePO = table.Add(@"PO");
            object nameKey = table.Add(@"KEY");
            settings.NameTable = table;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            // Create an Xml document.
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                // ReadElementContentAsObject moves past the element it reads, so the next check in
                // the same pass may already see the following sibling. That is how consecutive
                // Name, PO and KEY elements are all taken in one iteration.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (nameCompany.Equals(reader.LocalName))
                            companyName = reader.ReadElementContentAsObject().ToString();

                        if (namePO.Equals(reader.LocalName))
                            companyPO = reader.ReadElementContentAsObject().ToString();

                        if (nameKey.Equals(reader.LocalName))
                            key = reader.ReadElementContentAsObject().ToString();
                    }
                }
            }

            if (!string.IsNullOrEmpty(companyName) && !string.IsNullOrEmpty(companyPO) && !string.IsNullOrEmpty(key))
                retValue = true;

            return retValue;
        }

        /// <summary>
        /// Returns false with zero month and year and null flags unless the key unpacks and its
        /// checksum matches. On success, bytes 0 to 7 are the flags, byte 8 holds expiry and bytes
        /// 9 and 10 hold the checksum.
        /// </summary>
        private static bool Decrypt(string name, string keyIn, out int month, out int year, out byte[] flags)
        {
            bool retValue = false;
            month = 0;
            year = 0;
            flags = null;

            StringBuilder locKey = new StringBuilder(keyIn.ToUpper());

            locKey = locKey.Replace("-", "");

            if (locKey.Length == 20)
            {
                // make the jabber

                byte[] jabberOut;
                // The 83 mask bytes are folded cyclically over 11 key bytes, so bytes 0 to 5 are
                // xored 8 times and bytes 6 to 10 are xored 7 times, since 83 = 7 × 11 + 6.
                MakeJabber(name, out jabberOut, 83);


                // convert the key from string to an 88 bit array
                byte[] keyArray = String20ToBytes11(locKey.ToString());

                if ((keyArray != null) && (keyArray.Length == 11))
                {
                    // xor the jabber into the key
                    WalkingXor(jabberOut, ref keyArray, 11);

                    // grab the checksum from the key and then add the first 9 bytes
                    // together to get a checksum and then match it against the one from the key
                    // Little Endian


                    short inckecksum = 0;
                    // The sum of nine bytes is at most 2295, so the short cannot overflow. A sum
                    // of 300 (0x012C) needs byte 9 = 0x2C and byte 10 = 0x01.
                    for (int i = 0; i < 9; i++)
                        inckecksum += keyArray[i];

                    if ((keyArray[9] == BitConverter.GetBytes(inckecksum)[0]) && (keyArray[10] == BitConverter.GetBytes(inckecksum)[1]))
                    {
                        // get the expiration info if it is set
                        //
                        // byte 8 holds the number of months since 2009
                        // if it is 0xFF then there is no timeout of the code
                        if (keyArray[8] == (byte)0xff)
                        {
                            year = -1;
                            month = -1;
                        }
                        else
                        {
                            // Byte 8 counts months from January 2009. For example, 30 gives year
                            // offset 2 and month 7, and 254 gives offset 21 and month 3.
                            year = keyArray[8] / 12;
                            month = (keyArray[8] % 12) + 1;
                        }
                        flags = new byte[8];
                        for (int i = 0; i < 8; i++)
                            flags[i] = keyArray[i];

                        retValue = true;
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns null for any length other than 20, for a character outside Ktable, or for a
        /// checksum mismatch.
        /// </summary>
        private static byte[] String20ToBytes11(string stringIn)
        {
            byte[] retValue = null;

            // this only works with encoded keys that are 20 characters in size.
            // the last two characters are a checksum of the other characters
            // and are validated here.

            if (stringIn.Length == 20)
            {
                BitArray keyAsBitArray = new BitArray(90);
                // Writing starts at bit 89 and moves down, with each character's bits stored
                // highest first. Character i therefore fills bits 5i to 5i+4, and the top two bits
                // of character 17 (bits 88 and 89) are not copied out.
                int keyWriteIndex = keyAsBitArray.Length - 1;

                int tempChecksum = 0;

                for (int i = stringIn.Length - 3; i >= 0; i--)
                {
                    int value;

                    value = Ktable.IndexOf(stringIn[i]);

                    if (value == -1)
                        return null;

                    // The checksum is the sum of the 18 digit values (each 0 to 31, so at most
                    // 558). For a sum of 300 (0x012C), character 18 must be Ktable[0x2C & 0x1F],
                    // which is index 12, and character 19 must be Ktable[1].
                    tempChecksum += value;
                    // input all 5 bits into the bit array
                    for (int j = 4; j >= 0; j--)
                    {
                        keyAsBitArray[keyWriteIndex--] = ((value & (1 << j)) > 0);
                    }
                }

                // check checksum
                if (stringIn[stringIn.Length - 2] == CharFromTable(BitConverter.GetBytes(tempChecksum)[0]))
                {
                    if (stringIn[stringIn.Length - 1] == CharFromTable(BitConverter.GetBytes(tempChecksum)[1]))
                    {
                        // pull it into a 11 byte array
                        retValue = new byte[11];
                        // convert the bit array into a byte array
                        for (int i = 0; i < 88; i++)
                            retValue[i / 8] += (byte)((keyAsBitArray[i] == true ? 1 : 0) << (byte)(i % 8));
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Leaves all outsize bytes zero when the seed is null or has 4 or fewer characters, and
        /// the xor then changes nothing. Otherwise each output byte is an upper-cased seed
        /// character xored with the next JabberMask character, plus 3 for each completed pass over
        /// the seed.
        /// </summary>
        private static void MakeJabber(string instring, out byte[] outByteArray, int outsize)
        {
            outByteArray = new byte[outsize];

            byte part1 = 0;
            int part2 = 0;
            int part3 = 0;
            int wrapCount = 0;

            if ((!String.IsNullOrEmpty(instring)) && (instring.Length > 4))
            {
                // Replacing a non-alphanumeric first character makes the walk start on a letter or
                // digit.
                if (!Char.IsLetterOrDigit(instring[0]))
                    instring = @"A" + instring.Substring(1);

                // hash the passed in string together
                for (int i = 0; i < outsize; )
                {
                    part1 = (byte)((byte)Char.ToUpper(instring[part3]) ^ (byte)JabberMask[part2]);
                    // On the second pass over the seed, 3 is added to each byte, and the byte
                    // addition wraps modulo 256.
                    part1 += (byte)(3 * wrapCount);
                    outByteArray[i++] = part1;

                    // Only letters and digits are used, so the '|' between name and PO, spaces and
                    // punctuation contribute nothing.
                    while (true)
                    {
                        part3++;
                        if (part3 >= (instring.Length))
                        {
                            part3 = 0;
                            wrapCount++;
                        }

                        if (Char.IsLetterOrDigit(instring[part3]))
                            break;
                    }
                    part2++;
                    part2 %= JabberMask.Length;
                }
            }
        }

        private static void WalkingXor(byte[] src, ref byte[] dst, int dstsize)
        {
            int dIndex = 0;
            for (int sIndex = 0; sIndex < src.Length; sIndex++)
            {
                dst[dIndex] ^= src[sIndex];
                // The destination index wraps at dstsize, so the source may be any length.
                dIndex = (++dIndex) % dstsize;
            }
        }

        private static char CharFromTable(int number)
        {
            // Masking to the low 5 bits maps any number to one of the 32 table characters.
            return Ktable[number & 0x1F];
        }


        #endregion

        #region Private Constants

        private const string TAKeyFileExtension = ".TAKey";
        /// <summary>
        /// A character's position in this 32-character table is its 5-bit value.
        /// </summary>
        private const string Ktable = @"9ABC8DEF7GHJ6KMN5PRS4TUV3QWX2YZ1";
        private const string JabberMask = @"JABBER_MASK_PLACEHOLDER";

        #endregion
    }
}
