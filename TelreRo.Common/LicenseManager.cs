using System;
using System.IO;

namespace TelreRo.Common
{
    /// <summary>
    /// Keeps the product's license: the key is saved encrypted with Encryption64 under
    /// EncryptionKey, in the user's application data folder for ProductName.
    /// </summary>
    public sealed class LicenseManager
    {
        private LicenseManager() { }

        private static int productId;
        private static string productName;
        private static string encryptionKey;

        public static int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public static string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        public static string EncryptionKey
        {
            get { return encryptionKey; }
            set { encryptionKey = value; }
        }

        private static string LicenseFileName
        {
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName), "license.dat"); }
        }

        public static void SaveLicense(License license)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LicenseFileName));
            File.WriteAllText(LicenseFileName, Encryption64.Encrypt(license.KeyValue, EncryptionKey));
        }

        /// <summary>
        /// The saved license, checked again; a Demo license when none is saved or the saved one
        /// cannot be read or is not Full.
        /// </summary>
        public static License CurrentLicense
        {
            get
            {
                try
                {
                    License license = new License(Encryption64.Decrypt(File.ReadAllText(LicenseFileName), EncryptionKey), ProductId);
                    if (license.Type == LicenseType.Full)
                        return license;
                }
                catch (IOException) { }
                catch (FormatException) { }
                catch (System.Security.Cryptography.CryptographicException) { }
                return new License(ProductId);
            }
        }
    }
}
