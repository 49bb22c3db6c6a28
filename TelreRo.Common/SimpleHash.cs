using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;


namespace TelreRo.Common
{
	internal sealed class SimpleHash
	{
		private SimpleHash()
		{}

		public static string ComputeHash(string plaintext, string hashAlgorithm, byte[] saltBytes)
		{
		     // If salt is not specified, generate it on the fly.
			if (saltBytes == null)
			{
				
			    // Define min and max salt sizes.
			    int minSaltSize = 4;
			    int maxSaltSize = 8;
			         
			    // Initialize a random number generator.
			    RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();

			    // Generate a random number for the size of the salt.
			    byte[] sizeByte = new byte[1];
			    rng.GetBytes(sizeByte);
			    int saltSize = minSaltSize + sizeByte[0] % (maxSaltSize - minSaltSize + 1);
			        
			    // Allocate a byte array, which will hold the salt.
			    saltBytes = new byte[saltSize];
			         
			    // Fill the salt with cryptographically strong byte values.
			    rng.GetNonZeroBytes(saltBytes);
			    rng.Dispose();
			}

			// Convert plain text into a byte array.
			byte[] plainTextBytes = Encoding.UTF8.GetBytes(plaintext);
			         
			// Allocate array, which will hold plain text and salt.
			byte[] plainTextWithSaltBytes = 
			        new byte[plainTextBytes.Length + saltBytes.Length];

			// Copy plain text bytes into resulting array.
			int i;
			for (i=0; i<plainTextBytes.Length; i++)
			    plainTextWithSaltBytes[i] = plainTextBytes[i];
			         
			// Append salt bytes to the resulting array.
			for (i=0; i<saltBytes.Length; i++)
			    plainTextWithSaltBytes[plainTextBytes.Length+i] = saltBytes[i];

			// Because we support multiple hashing algorithms, we must define
			// hash object as a common (abstract) base class. We will specify the
			// actual hashing algorithm class later during object creation. 
			HashAlgorithm hash;
			         
			// Make sure hashing algorithm name is specified.
			if (hashAlgorithm == null)
			    hashAlgorithm = "";

			// Initialize appropriate hashing algorithm class.
			switch (hashAlgorithm.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
			{
			    case "SHA1" : hash = new SHA1Managed();
			             break;

			    case "SHA256" : hash = new SHA256Managed();
			             break;

			    case "SHA384" : hash = new SHA384Managed();
			             break;

			    case "SHA512" : hash = new SHA512Managed();
			             break;

			    default       : hash = new MD5CryptoServiceProvider();
			             break;
				}

			byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);
			hash.Dispose();
			         
			// Allocate array, which will hold hash and original salt bytes.
			byte[] hashWithSaltBytes = new byte[hashBytes.Length + 
			        saltBytes.Length];
			         
			// Copy hash bytes into resulting array.
			for (i=0; i<hashBytes.Length; i++)
			    hashWithSaltBytes[i] = hashBytes[i];
			         
			// Append salt bytes to the result.
			for (i=0; i<saltBytes.Length; i++)
			    hashWithSaltBytes[hashBytes.Length+i] = saltBytes[i];
			         
			// Convert result into a base64-encoded string.
			string hashValue = Convert.ToBase64String(hashWithSaltBytes);
			         
			// Return the result.
			return hashValue;

		}

		public static bool VerifyHash(string plaintext, string hashAlgorithm, string hashValue)
		{
			// Convert base64-encoded hash value into a byte array.
			byte[] hashWithSaltBytes = Convert.FromBase64String(hashValue);
			       
			int hashSizeInBits, hashSizeInBytes;
			       
			// Make sure that hashing algorithm name is specified.
			if (hashAlgorithm == null)
			    hashAlgorithm = "";
			       
			// Size of hash is based on the specified algorithm.
			switch (hashAlgorithm.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
			{
			         case "SHA1" : hashSizeInBits = 160;
			             break;

			         case "SHA256" : hashSizeInBits = 256;
			             break;

			         case "SHA384" : hashSizeInBits = 384;
			             break;

			         case "SHA512" : hashSizeInBits = 512;
			             break;

			         default       : hashSizeInBits = 128;
			             break;
			 }
			       
			// Convert size of hash from bits to bytes.
			hashSizeInBytes = hashSizeInBits / 8;
			       
			// Make sure that the specified hash value is long enough.
			if (hashWithSaltBytes.Length < hashSizeInBytes)
			    return false;

			// Allocate array to hold original salt bytes retrieved from hash.
			byte[] saltBytes = new byte[hashWithSaltBytes.Length - 
			        hashSizeInBytes];
					
			// Copy salt from the end of the hash to the new array.
			for (int i=0; i<saltBytes.Length; i++)
			    saltBytes[i] = hashWithSaltBytes[hashSizeInBytes + i];
					
			// Compute a new hash string.
			string expectedHashString = ComputeHash(plaintext, hashAlgorithm, saltBytes);
					
			// If the computed hash matches the specified hash,
			// the plain text value must be correct.
			return (hashValue == expectedHashString);

		}
	}
}
