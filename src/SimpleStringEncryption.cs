using System;
using System.IO;
using System.Security.Cryptography;

namespace CalroVex.Utils
{
    /// <summary>
    /// Provides methods for encrypting and decrypting string values with AES.
    /// </summary>
    public static class SimpleStringEncryption
    {
        /// <summary>
        /// Encrypts the provided plain text.
        /// </summary>
        /// <param name="plainText">Plain text to be encrypted.</param>
        /// <param name="Key">Encryption key.</param>
        /// <param name="IV">Encryption IV.</param>
        /// <returns>Encrypted cipher text.</returns>
        public static byte[] Encrypt(string plainText, byte[] Key, byte[] IV)
        {
            // Empty text is rejected too, with ArgumentNullException, so an empty string cannot be
            // round-tripped.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            byte[] encrypted;
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                // The key size is taken from the key length, for example 32 bytes becomes 256
                // bits; AES accepts only 16, 24 or 32 bytes, and the IV must be 16 bytes.
                aes.KeySize = Key.Length * 8;
                aes.Key = Key;
                aes.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // The writer is disposed first so the CryptoStream writes the final padded
                        // block before the array is read.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            swEncrypt.Write(plainText);

                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            return encrypted;
        }

        /// <summary>
        /// Decrypts the provided cipher text.
        /// </summary>
        /// <param name="cipherText">Encrypted cipher text.</param>
        /// <param name="Key">Encryption key.</param>
        /// <param name="IV">Encryption IV.</param>
        /// <returns>Plain text.</returns>
        public static string Decrypt(byte[] cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            string plaintext = null;
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                // KeySize is not set here; assigning Key sets it from the key's length. A wrong
                // key or IV usually throws CryptographicException on padding.
                aes.Key = Key;
                aes.IV = IV;

                // Create a decryptor to perform the stream transform.
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Text is decoded as UTF-8, matching the StreamWriter default used in
                            // Encrypt.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }
    }
}
