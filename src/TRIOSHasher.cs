/*
 * Encrypts and decrypts strings with AES in CBC mode, using a key derived from a passphrase and an
 * ASCII salt through PasswordDeriveBytes with the given hash name and iteration count. Both
 * methods derive the key the same way, so decryption succeeds only with the same passphrase, salt,
 * hash name, iterations, IV and key size that encryption used. Plaintext is UTF-8, and ciphertext
 * travels as Base64 of the raw cipher bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CalroVex.Utils
{
    public class TRIOSHasher
    {
        public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            // The IV string must encode to 16 ASCII bytes, the AES block size, or creating the
            // transform fails.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            var password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

            // keySize is in bits, so 256 gives 32 key bytes; AES accepts only 16, 24 or 32 bytes.
            byte[] keyBytes = password.GetBytes(keySize / 8);

            var symmetricKey = new AesCryptoServiceProvider() { Mode = CipherMode.CBC };

            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

            var memoryStream = new MemoryStream();

            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // Writes the padded final block; ToArray before this would miss the last block.
            cryptoStream.FlushFinalBlock();

            byte[] cipherTextBytes = memoryStream.ToArray();

            memoryStream.Close();
            cryptoStream.Close();

            string cipherText = Convert.ToBase64String(cipherTextBytes);

            return cipherText;
        }

        public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

            var password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

            byte[] keyBytes = password.GetBytes(keySize / 8);

            var symmetricKey = new AesCryptoServiceProvider() { Mode = CipherMode.CBC };

            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            var memoryStream = new MemoryStream(cipherTextBytes);

            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            // With the default PKCS7 padding the plaintext is always shorter than the ciphertext,
            // so this buffer is large enough; 32 cipher bytes hold at most 31 plaintext bytes.
            var plainTextBytes = new byte[cipherTextBytes.Length];

            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            memoryStream.Close();
            cryptoStream.Close();

            // Only the bytes actually read are decoded, which drops the unused tail of the buffer.
            string plainText = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);

            return plainText;
        }
    }
}
