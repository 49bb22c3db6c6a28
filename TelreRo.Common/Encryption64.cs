using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace TelreRo.Common {
    /// <summary>
    /// Generic helper class to encrypt and decrypt strings.
    /// </summary>
    public sealed class Encryption64 {
        /// <summary>
        /// Private constructor to make sure this class cannot be instantiated.
        /// </summary>
        private Encryption64() { }

        /// <summary>
        /// Descrypt a string using the specified encryption key.
        /// </summary>
        /// <param name="textToDecrypt">String to decrypt.</param>
        /// <param name="encryptionKey">The encryption key to be used.</param>
        /// <returns>Decrypted string.</returns>
        public static string Decrypt(string textToDecrypt, string encryptionKey) {
            if (encryptionKey == null) {
                throw new ArgumentNullException("encryptionKey");
            }

            if (textToDecrypt == null) {
                throw new ArgumentNullException("textToDecrypt");
            }

            // Appending eight characters means Substring(0, 8) cannot throw on a short key. For
            // example, key "ab" becomes "ab123456". Only the first eight characters of a longer
            // key are used.
            encryptionKey += "12345678";

            byte[] rgbKey = new byte[0];
            // This IV must match the one in Encrypt, or decryption fails or returns wrong text.
            byte[] rgbIV = { 0x0a, 0x14, 0x1e, 0x28, 0x32, 0x3c, 0x46, 0x50 };
            byte[] inputByteArray = new byte[textToDecrypt.Length];

            rgbKey = Encoding.UTF8.GetBytes(encryptionKey.Substring(0, 8));
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            // Throws FormatException when the input is not valid Base64.
            inputByteArray = Convert.FromBase64String(textToDecrypt);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(memoryStream, dCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // Processes the final padded block; without it the last bytes are missing from the
            // result.
            cStream.FlushFinalBlock();
            Encoding encoding = Encoding.UTF8;
            return encoding.GetString(memoryStream.ToArray());
        }

        /// <summary>
        /// Encrypt a string using the specified encryption key.
        /// </summary>
        /// <param name="textToEncrypt">String to encrypt.</param>
        /// <param name="encryptionKey">The encryption key to be used.</param>
        /// <returns>Encrypted string.</returns>
        public static string Encrypt(string textToEncrypt, string encryptionKey) {
            // Same key derivation as Decrypt; both must agree for a round trip.
            encryptionKey += "12345678";

            byte[] rgbKey = new byte[0];
            byte[] rgbIV = { 0x0a, 0x14, 0x1e, 0x28, 0x32, 0x3c, 0x46, 0x50 };
            rgbKey = Encoding.UTF8.GetBytes(encryptionKey.Substring(0, 8));
            byte[] inputByteArray;
            DESCryptoServiceProvider dcsp = new DESCryptoServiceProvider();
            inputByteArray = Encoding.UTF8.GetBytes(textToEncrypt);
            MemoryStream memoryStream = new MemoryStream();

            CryptoStream cStream = new CryptoStream(memoryStream, dcsp.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();

            // Base64 output is the form Decrypt expects as input.
            return Convert.ToBase64String(memoryStream.ToArray());
        }
    }
}
