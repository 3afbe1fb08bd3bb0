/*
 * Round-trips a text through TRIOSHasher and SimpleStringEncryption and checks that a wrong
 * passphrase or key does not give the text back.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class EncryptionTests
    {
        /// <summary>
        /// The degree sign makes the round trip cover a character outside ASCII.
        /// </summary>
        const string Text = "Sample text, 25 °C";

        /// <summary>
        /// A wrong key can either throw CryptographicException or return other text, so both
        /// outcomes are mapped to a value that differs from Text.
        /// </summary>
        static string OrNull(Func<string> decrypt)
        {
            try { return decrypt(); }
            catch (CryptographicException) { return null; }
        }

        [Fact]
        public void HasherGivesBackTheTextOnlyWithItsPassphrase()
        {
            string cipher = TRIOSHasher.Encrypt(Text, "pass", "salt1234", "SHA1", 2, "0123456789abcdef", 256);
            Assert.NotEqual(Text, cipher);
            Assert.Equal(Text, TRIOSHasher.Decrypt(cipher, "pass", "salt1234", "SHA1", 2, "0123456789abcdef", 256));
            Assert.NotEqual(Text, OrNull(() => TRIOSHasher.Decrypt(cipher, "wrong", "salt1234", "SHA1", 2, "0123456789abcdef", 256)));
        }

        [Fact]
        public void SimpleEncryptionGivesBackTheTextOnlyWithItsKey()
        {
            byte[] key = Encoding.ASCII.GetBytes("0123456789abcdef0123456789abcdef"), iv = Encoding.ASCII.GetBytes("fedcba9876543210");
            byte[] cipher = SimpleStringEncryption.Encrypt(Text, key, iv);
            Assert.Equal(Text, SimpleStringEncryption.Decrypt(cipher, key, iv));
            // Flipping one bit of the key is enough to stop the text from coming back.
            key[0] ^= 1;
            Assert.NotEqual(Text, OrNull(() => SimpleStringEncryption.Decrypt(cipher, key, iv)));
        }
    }
}
